/*
 * Static entry points for the tutorial flow. Pass queries read TutorialService and the user's
 * finish flag. Checkpoint changes go out through CommunicateServer as a
 * TutorialUpdateGameStatusRequest. Playing a step opens its story through StoryViewer and marks
 * the step passed once the story ends. Steps and checkpoints share one number space, so the two
 * enums are compared by their numbers. Several actions have an observable twin that wraps the
 * callback in a UniRx subject. Once the whole tutorial counts as finished, the pass queries answer
 * true, IsPlayable answers false, and PassCheckPoint completes without a request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

public static class TutorialConductor
{
    /// <summary>
    /// Steps are ordered by their numbers, which are compared with &gt;, &gt;= and &lt;=, so a new
    /// step needs a value that sorts into place. Finish is int.MaxValue, so it sorts after every
    /// step.
    /// </summary>
    public enum TutorialType
    {
        None = 0,
        OP1 = 4010100,
        InputName = 4020100,
        Producer1 = 4020200,
        Producer2 = 4020201,
        Gacha = 4020300,
        GachaFinish = 4020400,
        MyPage1 = 4030100,
        QuestCategory1 = 4030200,
        QuestDetail1 = 4030300,
        QuestUnit1 = 4030400,
        QuestUnit2 = 4030401,
        QuestUnit3 = 4030402,
        QuestDetail2 = 4040200,
        QuestBegin = 4050100,
        QuestBegin2 = 4050101,
        QuestLesson1 = 4050200,
        QuestLesson2 = 4050300,
        QuestEventNormal = 4050400,
        QuestEventTouch = 4050401,
        QuestEventCourse1 = 4050402,
        QuestFree = 4050500,
        QuestLive1 = 4050600,
        QuestLive2 = 4050700,
        QuestFinish = 4050800,
        MyPage2 = 4060100,
        Gacha2_1 = 4060200,
        Gacha2_2 = 4060300,
        CardMenu = 4070100,
        CardDetail = 4070200,
        Road1 = 4080100,
        Road2_1 = 4080200,
        Road2_2 = 4080201,
        MainStoryFinish = 4110100,
        Finish = int.MaxValue
    }

    /// <summary>
    /// Each checkpoint except Play and None has the value of the last step it covers; for example,
    /// Gacha 4020400 equals GachaFinish. Play (-1) and None (0) are the values sent by
    /// PassCheckPointAll and UnPassCheckPointAll.
    /// </summary>
    public enum CheckPointType
    {
        Play = -1,
        None = 0,
        OpeningMovie = 4010100,
        Gacha = 4020400,
        QuestUnit = 4030402,
        Quest = 4050800,
        Gacha2 = 4060300,
        Road = 4080201,
        MainStory = int.MaxValue
    }
    
    /// <summary>
    /// Enum.GetValues orders by unsigned magnitude, so None comes first and Play (-1) comes last,
    /// after MainStory.
    /// </summary>
    public static CheckPointType[] GetCheckPoints()
    {
        return (CheckPointType[])Enum.GetValues(typeof(CheckPointType));
    }
    
    public static TutorialType[] GetTutorialTypes()
    {
        return (TutorialType[])Enum.GetValues(typeof(TutorialType));
    }
    
    /// <summary>
    /// Returns the first checkpoint, in GetCheckPoints order, whose value is at or above the
    /// step's. For example, Producer1 (4020200) skips None and OpeningMovie (4010100) and gives
    /// Gacha (4020400), while QuestUnit3 gives QuestUnit itself. None gives None. MainStory at
    /// int.MaxValue matches any step, so Play is never returned and First always finds a match.
    /// </summary>
    public static CheckPointType GetPrevCheckPoint(TutorialType tutorialType)
    {
        return GetCheckPoints().AsSafeEnumerable().First((CheckPointType checkPoint) => (int)checkPoint >= (int)tutorialType);
    }
    
    public static bool IsPassedTutorial(TutorialType tutorialType)
    {
        if (IsTutorialFinished())
        {
            return true;
        }
        return GameKit.Service<TutorialService>.SharedInstance.IsPassedTutorial(tutorialType);
    }
    
    /// <summary>
    /// A step is playable only if the tutorial is not finished, the step shares its checkpoint with
    /// the current step, and the step itself is not passed yet.
    /// </summary>
    public static bool IsPlayable(TutorialType tutorialType)
    {
        // 全体のチュートリアルが終わっていたらプレイすることはない
        if (IsTutorialFinished())
        {
            return false;
        }
        
        // 現在のチェックポイントと被っていなければ再生しない
        if (!GameKit.Service<TutorialService>.SharedInstance.IsCurrentCheckPoint(tutorialType))
        {
            return false;
        }
        
        // すでに再生しているならしない
        if (GameKit.Service<TutorialService>.SharedInstance.IsPassedTutorial(tutorialType))
        {
            return false;
        }
        return true;
    }
    
    public static bool IsPassedCheckPoint(CheckPointType checkPointType)
    {
        if (IsTutorialFinished())
        {
            return true;
        }
        return GameKit.Service<TutorialService>.SharedInstance.IsPassedCheckPoint(checkPointType);
    }
    
    public static void PassCheckPoint(CheckPointType checkPointType, Action 
        completion = null)
    {
        if (IsTutorialFinished())
        {
            if (completion != null)
            {
                completion();
            }
            return;
        }
        PassCheckPointForce(checkPointType, completion);
    }
    
    /// <summary>
    /// Sends Play, the value for all checkpoints done, without the finished check. The LTV event is
    /// sent right after the request starts, without waiting for its reply.
    /// </summary>
    public static void PassCheckPointAll(Action completion = null)
    {
        PassCheckPointForce(CheckPointType.Play, completion);
        // ltv
        FoxPlugin.sendLtv(4848, GameKit.Service<UserService>.SharedInstance.User.Id);
    }
    
    /// <summary>
    /// Skips the finished check, so the request is sent even after the tutorial is finished.
    /// </summary>
    public static void PassCheckPointForce(CheckPointType checkPointType, Action completion = null)
    {
        SendCheckPointType(checkPointType, delegate
        {
            if (completion != null)
            {
                completion();
            }
        });
    }
    
    /// <summary>
    /// Sends None (0) as the checkpoint status.
    /// </summary>
    public static void UnPassCheckPointAll(Action completion = null)
    {
        SendCheckPointType(CheckPointType.None, delegate
        {
            if (completion != null)
            {
                completion();
            }
        });
    }
    
    /// <summary>
    /// Either source is enough: the user record's flag, or the local service having reached Finish.
    /// </summary>
    public static bool IsTutorialFinished()
    {
        return GameKit.Service<UserService>.SharedInstance.User.IsFinishTutorial || GameKit.Service<TutorialService>.SharedInstance.IsFinishTask;
    }
    
    public static void PassTutorial(TutorialType tutorialType, Action completion = null)
    {
        GameKit.Service<TutorialService>.SharedInstance.PassTutorial(tutorialType, completion);
    }

    /// <summary>
    /// An AsyncSubject keeps its last value after completing, so a subscriber that arrives after
    /// the pass has finished still receives the step.
    /// </summary>
    public static IObservable<TutorialType> PassTutorialAsObservable(TutorialType tutorialType)
    {
        AsyncSubject<TutorialType> subject = new AsyncSubject<TutorialType>();
        PassTutorial(tutorialType, () =>
        {
            subject.OnNext(tutorialType);
            subject.OnCompleted();
        });
        
        return subject;
    }

    /// <summary>
    /// Uses network retry, and completion runs after the step is marked passed rather than when the
    /// story ends.
    /// </summary>
    public static void PlayTutorial(TutorialType type, Action completion = null)
    {
        StoryViewer.View(TutorialParameter(type), true, delegate
        {
            PassTutorial(type, completion);
        });
    }

    public static IObservable<UniRx.Unit> PlayTutorialAsObservable(TutorialType type)
    {
        AsyncSubject<UniRx.Unit> subject = new AsyncSubject<UniRx.Unit>();
        PlayTutorial(type, () =>
        {
            subject.OnNext(UniRx.Unit.Default);
            subject.OnCompleted();
        });
        
        return subject;
    }

    private static GameKit.ControllerParameter TutorialParameter(TutorialType tutorialType)
    {
        return TutorialParameterFactory.Create(tutorialType);
    }

    /// <summary>
    /// The guide is shown as a modal on the controller that owns guideObject and points at its
    /// GameObject. The view is returned at once, before completion fires.
    /// </summary>
    public static TutorialTapGuideView ViewTapGuide<T>(T guideObject, Action<TutorialTapGuideView> completion)
        where T : UnityEngine.MonoBehaviour
    {
        TutorialTapGuideView view = guideObject.ParentController().PresentModalView<TutorialTapGuideView>(TutorialTapGuideView.Prefab, LayerDefine.LayerDepth.ModalLayerL8);
        view.Initialize(guideObject.gameObject, (TutorialTapGuideView _view) =>
        {
            if (completion != null)
            {
                completion(_view);
            }
        });
        return view;
    }

    /// <summary>
    /// A plain Subject that never completes: every callback of the view pushes one value, and a
    /// subscriber added after a callback misses that value.
    /// </summary>
    public static IObservable<TutorialTapGuideView> ViewTapGuideAsObservable<T>(T guideObject)
        where T : UnityEngine.MonoBehaviour
    {
        Subject<TutorialTapGuideView> subject = new Subject<TutorialTapGuideView>();
        ViewTapGuide<T>(guideObject, _view =>
        {
            subject.OnNext(_view);
        });
        return subject;
    }
    
    public static void ViewPopup(AppPrefabController controller, TutorialPopupTaskHolder.TaskType taskType, Action completion)
    {
        ViewPopup (controller, taskType, null, completion);
    }

    public static void ViewPopup(AppPrefabController controller, TutorialPopupTaskHolder.TaskType taskType, Dictionary<string, Asset> assetDictionary, Action completion)
    {
        TutorialPopupView view = controller.PresentModalView<TutorialPopupView>(TutorialPopupView.Prefab, false, true);
        view.Initialize(taskType, assetDictionary, () =>
        {
            if (completion != null)
            {
                completion();
            }
        });
    }

    public static IObservable<UniRx.Unit> ViewPopupAsObservable(AppPrefabController controller, TutorialPopupTaskHolder.TaskType taskType)
    {
        AsyncSubject<UniRx.Unit> subject = new AsyncSubject<UniRx.Unit>();
        ViewPopup(controller, taskType, () =>
        {
            subject.OnNext(UniRx.Unit.Default);
            subject.OnCompleted();
        });

        return subject;
    }
    
    private static void SendCheckPointType(CheckPointType checkPointType, Action callback)
    {
        TutorialUpdateGameStatusRequest request = new TutorialUpdateGameStatusRequest(checkPointType);
        AppApplication.RootController.CommunicateServer(request, delegate
        {
            if (callback != null)
            {
                callback();
            }
        }, true);
    }
}
