/*
 * Tracks tutorial progress locally. Initialize builds one task per step from the user's game
 * status, and currentType holds the first unpassed step, or Finish when none is left. Passing a
 * step marks it and, when the step closes a checkpoint, first sends that checkpoint through
 * TutorialConductor. It then moves currentType to the following step. Initialize must run before
 * the query methods, because they look tasks up in tutorialTasks; Clear resets everything so that
 * a later Initialize rebuilds from a new user.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class TutorialService : GameKit.Service<TutorialService>
{
    [Serializable]
    class TutorialTask
    {
        public TutorialConductor.TutorialType type;
        public TutorialConductor.CheckPointType checkPoint;
        public bool isPassed;
        public bool isCheckPoint;

        public TutorialTask(User user, TutorialConductor.TutorialType type)
        {
            this.type = type;
            checkPoint = TutorialConductor.GetPrevCheckPoint(type);
            isPassed = IsPassedTutorial(user, checkPoint);

            // A step closes its checkpoint when the two values are equal, as GachaFinish and Gacha
            // both are 4020400.
            if ((int)this.type == (int)checkPoint)
            {
                isCheckPoint = true;
            }
        }

        bool IsPassedTutorial(User user, TutorialConductor.CheckPointType checkPoint)
        {
            // 一応声優ガチャまでやっていたら
            // チュートリアルのポイントがすっ飛んだとしても問題ないことにしておく
            if (user.GameStatusId == -1)
            {
                return true;
            }
            if (user.GameStatusId >= (int)checkPoint)
            {
                return true;
            }
            return false;
        }
    }

    [UnityEngine.SerializeField]
    TutorialConductor.TutorialType currentType;
    [UnityEngine.SerializeField]
    List<TutorialTask> tutorialTasks;
    bool isInit;
    
    public bool IsFinishTask
    {
        get { return currentType == TutorialConductor.TutorialType.Finish; }
    }
    
    public void Initialize(User user)
    {
        if (isInit)
        {
            return;
        }
        
        tutorialTasks = new List<TutorialTask>();
        foreach (TutorialConductor.TutorialType tutorialType in TutorialConductor.GetTutorialTypes())
        {
            // None gets no task; Finish does get one, covered by MainStory.
            if (tutorialType <= TutorialConductor.TutorialType.None)
            {
                continue;
            }
            tutorialTasks.Add(new TutorialTask(user, tutorialType));
        }
        
        // Tasks follow ascending enum order, so this picks the earliest unfinished step. With
        // status -1 every task passes and currentType becomes Finish.
        TutorialTask currentTask = tutorialTasks.FirstOrDefault(task => !task.isPassed);
        if (currentTask != null)
        {
            currentType = currentTask.type;
        }
        else
        {
            currentType = TutorialConductor.TutorialType.Finish;
        }
        
        isInit = true;
    }
    
    public void Clear()
    {
        if (!isInit)
        {
            return;
        }
        
        isInit = false;
        tutorialTasks.Clear();
        tutorialTasks = null;
        currentType = TutorialConductor.TutorialType.None;
    }
    
    /// <summary>
    /// 今すぐできるかどうかではなく、現在やるべきチュートリアルのチェックポイントと同じかどうか
    /// </summary>
    public bool IsCurrentCheckPoint(TutorialConductor.TutorialType type)
    {
        // Throws if the service is not initialized or if the type has no task, such as None.
        TutorialTask currentTask = GetTask(currentType);
        TutorialTask target = GetTask(type);
        return currentTask.checkPoint == target.checkPoint;
    }

    /// <summary>
    /// チェックポイントを通過したかどうか
    /// </summary>
    public bool IsPassedCheckPoint(TutorialConductor.CheckPointType checkPoint)
    {
        // The cast works because each checkpoint's value equals a step's value. Play and None have
        // no task, so GetTask throws for them.
        return IsPassedTutorial((TutorialConductor.TutorialType)checkPoint);
    }
    
    public bool IsPassedTutorial(TutorialConductor.TutorialType type)
    {
        var task = GetTask(type);
        return task.isPassed;
    }
    
    public void PassTutorial(TutorialConductor.TutorialType type, Action completion)
    {
        // まずは対象のタスクを通過させる
        TutorialTask passedTask = GetTask(type);
        // Marked before any request, so queries see the step as passed while the checkpoint
        // request is still running.
        passedTask.isPassed = true;

        if (passedTask.isCheckPoint)
        {
            // A checkpoint step sends its checkpoint first and only advances in that callback.
            // PassCheckPoint skips the request if the tutorial is already finished.
            TutorialConductor.PassCheckPoint(passedTask.checkPoint, () => PassTutorialCore(passedTask, completion));
        }
        else
        {
            PassTutorialCore(passedTask, completion);
        }
    }

    void PassTutorialCore(TutorialTask passedTask, Action completion)
    {
        // 通過したタスクよりそのタスクが上の場合はすでに遅れているか同期されているので
        // 次の未通貨タスクには進まずにコンプリートを返却
        if(currentType > passedTask.type)
        {
            if (completion != null)
            {
                completion();
            }
            return;
        }

        // 次の未通過タスクへ
        TutorialTask nextTask = tutorialTasks.FirstOrDefault(task => task.type > passedTask.type);
        if (nextTask != null)
        {
            currentType = nextTask.type;
        }
        if (completion != null)
        {
            completion();
        }
    }
    
    TutorialTask GetTask(TutorialConductor.TutorialType type)
    {
        return tutorialTasks.First(task => task.type == type);
    }
}
