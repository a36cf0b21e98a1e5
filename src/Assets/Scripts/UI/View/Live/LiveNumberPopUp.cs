/*
 * Shows a "+N" label at fromPosition and moves it in two eased steps, first to toPosition and then
 * to movePosition, before destroying it and invoking callBack. The steps run as tasks in a
 * TaskChainService queue, each added with its own time value.
 */
using GameKit;
using System;
using System.Collections;
using UnityEngine;

public class LiveNumberPopUp : MonoBehaviour
{
  [SerializeField]
  private UILabel numberPrefab;

  /// <summary>
  /// popUpTime is the first move's duration and also part of its task's time value together with
  /// delay; delay 0.3 gives 1.0.
  /// </summary>
  private float popUpTime = 0.7f;
  private float moveTime = 0.5f;

  public void Play(
    int totalPoint, 
    Vector3 fromPosition, 
    Vector3 toPosition, 
    Vector3 movePosition, 
    float delay, 
    Action callBack
    )
  {
    var numberObject = CreateNumberPopUp(totalPoint, numberPrefab.gameObject, fromPosition);
    var taskDictionary = Service<TaskChainService>.SharedInstance.TaskQueue();
    taskDictionary.Add(() =>
    {
      var moveHash = new Hashtable();
      moveHash.Add("numberObject", numberObject);

      var toParam = new Hashtable();
      toParam.Add("position", toPosition);
      toParam.Add("islocal", true);
      toParam.Add("time", popUpTime);
      toParam.Add("easeType", iTween.EaseType.easeOutQuad);
      iTween.MoveTo(numberObject, toParam);
    }, popUpTime + delay);

    taskDictionary.Add(() =>
    {
      var moveHash = new Hashtable();
      moveHash.Add("numberObject", numberObject);

      var moveParam = new Hashtable();
      moveParam.Add("position", movePosition);
      moveParam.Add("islocal", true);
      moveParam.Add("time", moveTime);
      moveParam.Add("easeType", iTween.EaseType.easeOutQuad);
      iTween.MoveTo(numberObject, moveParam);
    }, moveTime);

    // callBack is invoked directly, so callers must pass a non-null action.
    taskDictionary.Add(() =>
    {
      Destroy(numberObject);
      callBack();
    }, 0f);

    Service<TaskChainService>.SharedInstance.DoTaskChain(taskDictionary);
  }

  private GameObject CreateNumberPopUp(int number, GameObject numberPrefab, Vector3 fromPosition)
  {
    var clonePanel = GameObjectUtil.CreateGameObject(numberPrefab, gameObject);

    clonePanel.transform.localPosition = fromPosition;
    var label = clonePanel.GetComponent<UILabel>();
    // A number of 120 is shown as "+120".
    label.text = string.Format("+{0}", number.ToString());

    return clonePanel;
  }
}
