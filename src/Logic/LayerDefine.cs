/*
 * Defines numeric draw depths for screen layers and exposes every member as parallel arrays of
 * numbers and names. Values fall in bands: three blocks of ten from 0 to 29, MiddleLayer at 30, a
 * second three blocks from 40 to 69, tutorial layers from 70 to 79, focus gray and modal layers
 * from 80 to 89, then alert, loading, mask and top at 90, 95, 99 and 100.
 */
using System;
using UnityEngine;

public class LayerDefine {

	/// <summary>
	/// レイヤー深度
	/// </summary>
	public enum LayerDepth {
		/// 
		/// バックグラウンド系
		/// 
		BackGroundLayerL1 			= 0,
		BackGroundLayerL2 			,
		BackGroundLayerL3 			,
		BackGroundLayerL4 			,
		BackGroundLayerL5 			,
		BackGroundLayerL6 			,
		BackGroundLayerL7 			,
		BackGroundLayerL8 			,
		BackGroundLayerL9 			,
		BackGroundLayerL10			,
		/// 
		/// ゲーム系
		/// 	
		GameLayerL1					,
		GameLayerL2					,
		GameLayerL3					,
		GameLayerL4					,
		GameLayerL5					,
		GameLayerL6					,
		GameLayerL7					,
		GameLayerL8					,
		GameLayerL9					,
		GameLayerL10				,
		/// 
		/// UI系 
		/// 	
		UILayerL1					,
		UILayerL2					,
		UILayerL3					,
		UILayerL4					,
		UILayerL5					,
		UILayerL6					,
		UILayerL7					,
		UILayerL8					,
		UILayerL9					,
		UILayerL10					,

		/// <summary>
		/// Implicit numbering continues from the member above, so each block must stay shorter than
		/// the gap to the next explicit value, or two names would end up sharing a number.
		/// </summary>
		MiddleLayer					= 30,
		
		SecondBackGroundLayerL1		= 40,
		SecondBackGroundLayerL2		,
		SecondBackGroundLayerL3		,
		SecondBackGroundLayerL4		,
		SecondBackGroundLayerL5		,
		SecondBackGroundLayerL6		,
		SecondBackGroundLayerL7		,
		SecondBackGroundLayerL8		,
		SecondBackGroundLayerL9		,
		SecondBackGroundLayerL10	,

		SecondGameLayerL1			,
		SecondGameLayerL2			,
		SecondGameLayerL3			,
		SecondGameLayerL4			,
		SecondGameLayerL5			,
		SecondGameLayerL6			,
		SecondGameLayerL7			,
		SecondGameLayerL8			,
		SecondGameLayerL9			,
		SecondGameLayerL10			,

		SecondUILayerL1				,
		SecondUILayerL2				,
		SecondUILayerL3				,
		SecondUILayerL4				,
		SecondUILayerL5				,
		SecondUILayerL6				,
		SecondUILayerL7				,
		SecondUILayerL8				,
		SecondUILayerL9				,
		SecondUILayerL10			,
		


		TutorialGrayLayer			= 70,
		
		TutorialBackGroundLayerL1	,
		TutorialBackGroundLayerL2	,
		TutorialBackGroundLayerL3	,

		TutorialGameLayerL1			,
		TutorialGameLayerL2			,
		TutorialGameLayerL3			,

		TutorialUILayerL1			,
		TutorialUILayerL2			,
		TutorialUILayerL3			,




		FocusGrayLayer				= 80,
		/// 
		/// モーダルレイヤー系
		/// 
		ModalLayerL1				,
		ModalLayerL2				,
		ModalLayerL3				,
		ModalLayerL4				,
		ModalLayerL5				,
		ModalLayerL6				,
		ModalLayerL7				,
		ModalLayerL8				,
		ModalLayerL9				,
		AlertDialogLayer			= 90,
		LoadingLayer				= 95,
		/// 
		/// レイヤー最上系
		/// 
		ScreenMaskLayer				= 99,
		TopLayer						= 100,
	};


	public static int[]	LayerDepthNumArray
	{
		// Built by reflection on each get and sorted by value; LayerDepthStringArray returns names
		// in that same order, so equal indexes refer to the same member.
		get { return (int[])Enum.GetValues(typeof(LayerDepth)); }
	}
	
	
	public static string[] LayerDepthStringArray
	{
		get { return Enum.GetNames(typeof(LayerDepth)); }
	}


	public LayerDefine() {
	}
}
