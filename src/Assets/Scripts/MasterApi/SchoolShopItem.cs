/*
 * School shop item entity whose AfterInitialize converts the initialization dictionary into a
 * Content object, so Content is set only once that hook has run.
 */
using System.Collections;

/**
 *  school_shop_itemsマスタデータのEntityクラス。
 */
public class SchoolShopItem : SchoolShopItemBase
{
	//---------------------------------------------------
	// property
	//---------------------------------------------------
	
	// コンテンツの設定情報（contents、サーバーdb）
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
