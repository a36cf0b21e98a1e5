/*
 * Global navigation menu. Each button handler switches the app to another controller, and a click
 * anywhere on the view itself closes it with the back sound.
 */
using UnityEngine;

public class GlobalMenuView : PlainView
{
	[SerializeField]
	private SafeAreaLayoutCoordinator safeAreaLayoutCoordinator;

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Common/GlobalMenuView");
		}
	}

	/// <summary>
	/// Registers the close-on-click listener on the view's own GameObject, then lets the optional
	/// safe-area coordinator adjust the layout.
	/// </summary>
	protected override void show()
	{
		TouchEventListener touchEventListener = TouchEventListener.Get(gameObject);
		touchEventListener.onClick += delegate(GameObject _go, Vector2 _position)
		{
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Back);
			// Closing here only dismisses the menu; no controller switch happens.
			Close();
		};
		if (safeAreaLayoutCoordinator != null)
		{
			safeAreaLayoutCoordinator.Coordinate();
		}
	}

	public void OnClickGacha()
	{
		// Gacha, battle, character, story, card and unit screens receive a parameter built by the
		// parent controller with a null return action argument.
		GameKit.ControllerParameter controllerParameter = this.ParentController().CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<GachaListController>(controllerParameter);
	}

	public void OnClickBattle()
	{
		GameKit.ControllerParameter controllerParameter = this.ParentController().CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<DrefesLeagueTopController>(controllerParameter);
	}

	public void OnClickCharacter()
	{
		GameKit.ControllerParameter controllerParameter = this.ParentController().CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<CharacterListController>(controllerParameter);
	}

	public void OnClickStory()
	{
		GameKit.ControllerParameter controllerParameter = this.ParentController().CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<StoryTopController>(controllerParameter);
	}

	public void OnClickCard()
	{
		GameKit.ControllerParameter controllerParameter = this.ParentController().CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<CardMenuController>(controllerParameter);
	}

	public void OnClickUnit()
	{
		GameKit.ControllerParameter controllerParameter = this.ParentController().CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<UnitCategoryListController>(controllerParameter);
	}

	/// <summary>
	/// Unlike the other destinations, ground and my page are switched to with no controller
	/// parameter.
	/// </summary>
	public void OnClickGround()
	{
		AppApplication.SwitchController<MapController>();
	}

	public void OnClickMyPage()
	{
		AppApplication.SwitchController<MyPageController>();
	}

	public void OnClickClose()
	{
		Close();
	}
}
