/*
 * Rookie mission entity that, once base initialization ends, attaches the mission's Content
 * converted from the initialization dictionary; Content stays unset until AfterInitialize runs.
 */
using System.Collections;

/**
 * rookie_missionマスタデータのEntityクラス。
 */
public class RookieMission : RookieMissionBase {

	//---------------------------------------------------
	// property
	//---------------------------------------------------
	
	// 任務本体（contentテーブルと1対1の関係）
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
