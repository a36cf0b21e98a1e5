/*
 * Represents one revival-event point bonus row, exposes its raw type id as the OriginalType enum
 * and attaches a reward Content converted from the initialization dictionary.
 */
using System.Collections;


/**
 * revival_event_point_bonusesマスタデータ、1行を表すEntityクラス
 */


public class RevivalEventPointBonus : RevivalEventPointBonusBase {

	// 原本になっているマスタデータのタイプ
	public enum OriginalType {
		Point = 1, // スコア
		Ranking = 2 // ランキング
	};




	//---------------------------------------------------
	// property
	//---------------------------------------------------

	// 原本になっているマスタデータのタイプ
	public OriginalType OriginallyTypeValue {
		get {
			// This is a plain cast, so an id other than 1 or 2 gives an unnamed enum value rather
			// than an error.
			return (RevivalEventPointBonus.OriginalType)OriginalTypeId;
		}
	}

	// 報酬本体（contentsテーブル、1行に相当）
	public Content Content { get; set; }




	//---------------------------------------------------
	// override
	//---------------------------------------------------

	/**
	 * このオブジェクトの初期化が終わったタイミングで呼ばれる
 	 */
	protected override void AfterInitialize(IDictionary dictionary) {
		this.Content = dictionary.ConvertToEntity<Content> ();
	}
}
