/*
 * Plays the full-screen motion sequences around a live: the opening, the title announcement, and
 * the win or lose result. Each sequence puts a SpriteStudio motion on GameLayerL1; the title and
 * result sequences also add a text view on GameLayerL2 whose labels follow named motion nodes
 * through TransformBinder. The motion drives each sequence by firing named callbacks that show or
 * hide labels, play sounds, start the character icons, or pause for a tap. One tap listener is
 * shared: each handler installs itself and clears itself on tap, and both Close methods clear it
 * too. Initialize must run before any Play method.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using System;

public class LiveTransitionAnimator : MonoBehaviour
{
  private class PartsRootName
  {
    public static readonly string Opening = "1_opening";
    public static readonly string Title = "2_titleAppear";
    public static readonly string Lose = "5_lose";
    public static readonly string Win = "5_win";
  }

  /// <summary>
  /// Node names looked up in the motion's name map; PrefixTitleCap takes a 1-based index, so the
  /// first title label binds to title_cap1.
  /// </summary>
  private class ObjectName
  {
    public static readonly string PrefixTitleCap = "title_cap";
    public static readonly string LevelAndCount = "level_and_count";
    public static readonly string TitleRequesterVoice = "s2_pic-balloon";
    public static readonly string WinRequesterVoice = "s5_balloon";
  }

  /// <summary>
  /// Keys the motions fire as callbacks; PrefixAppearTitleCap also takes a 1-based suffix that
  /// matches the title label's node.
  /// </summary>
  private class CallbackKey
  {
    public static readonly string ShowBackground = "show_background";
    public static readonly string Pause = "pause";
    public static readonly string PrefixAppearTitleCap = "appear_title_cap";
    public static readonly string DisappearTitle = "disappear_title";
    public static readonly string AppearLevelAndCount = "appear_level_and_count";
    public static readonly string DisappearLevelAndCount = "stop_level_and_count";
    public static readonly string AppearRequesterVoice = "appear_requester_voice";
    public static readonly string DisappearRequesterVoice = "stop_requester_voice";
    public static readonly string AppearCharacterIcons = "appear_character_icons";
    public static readonly string DisappearRequester = "disappear_requester";
  }

  /// <summary>
  /// Material texture name inside the motions that is replaced with the requester card's image.
  /// </summary>
  private class TextureName
  {
    public static readonly string Requester = "replace-requester";
  }

  [SerializeField]
  private LiveAchievementRatio achievementRatio;
  [SerializeField]
  private LiveCharacterAnimator characterAnimator;
  [SerializeField]
  private UIEventListener tapEventListener;

  private RaidLive raidLive;
  private Dictionary<string, Asset> assets;
  private SsAnimationAsset liveAnimationAsset;

  /// <summary>
  /// The opening has its own view, while the title and result motions share motionView, so each
  /// Close method closes whichever motion is current.
  /// </summary>
  private SsMotionView openingMotionView;
  private SsMotionView motionView;
  private LiveTitleView titleTextView;
  private LiveWinTextView winTextView;
  private LiveLoseTextView loseTextView;

  public void Initialize(RaidLive raidLive, Dictionary<string, Asset> assets, SsAnimationAsset liveAnimationAsset)
  {
    this.raidLive = raidLive;
    this.assets = assets;
    this.liveAnimationAsset = liveAnimationAsset;

    // Stays hidden until the title's appear_requester_voice callback shows it.
    achievementRatio.Hide();
  }

  /// <summary>
  /// Closes the views created by the opening and title sequences; result views are closed by
  /// CloseResultViews.
  /// </summary>
  public void CloseViews()
  {
    tapEventListener.onClick = null;

    if (openingMotionView != null)
    {
      openingMotionView.Close();
      openingMotionView = null;
    }

    if (motionView != null)
    {
      motionView.Close();
      motionView = null;
    }

    if (titleTextView != null)
    {
      titleTextView.Close();
      titleTextView = null;
    }
  }

  public void CloseResultViews()
  {
    tapEventListener.onClick = null;

    if (motionView != null)
    {
      motionView.Close();
      motionView = null;
    }

    if (winTextView != null)
    {
      winTextView.Close();
      winTextView = null;
    }

    if (loseTextView != null)
    {
      loseTextView.Close();
      loseTextView = null;
    }
  }

  /// <summary>
  /// The opening view closes itself when its motion ends and then calls completion; the Appeal
  /// sound starts together with the motion.
  /// </summary>
  public void PlayOpening(Action completion)
  {
    var prefab = liveAnimationAsset.GetRootPrefab(PartsRootName.Opening);
    openingMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL1);

    openingMotionView.PlayOnce(prefab, Vector3.zero, true, _go =>
    {
      openingMotionView.Close();

      if (completion != null)
      {
        completion();
      }
    });

    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
  }

  /// <summary>
  /// The text view is created and filled before the motion so its labels exist for binding; they
  /// then stay hidden until the motion's callbacks show them. When the motion ends, the title
  /// labels are hidden, both views close, and completion runs.
  /// </summary>
  public void PlayTitle(Card card, Action showBackground, Action completion)
  {

    titleTextView = this.ParentController().AddView<LiveTitleView>(LiveTitleView.Prefab, LayerDefine.LayerDepth.GameLayerL2);
    titleTextView.Initialize(raidLive);

    var prefab = liveAnimationAsset.GetRootPrefab(PartsRootName.Title);
    motionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL1);

    var gameObject = motionView.PlayOnce(prefab, Vector3.zero, false, _go =>
    {
      foreach (var titleChar in titleTextView.TitleChars)
      {
        titleChar.gameObject.SetActive(false);
      }

      titleTextView.Close();
      motionView.Close();

      if (completion != null)
      {
        completion();
      }
    });

    var ssRoot = gameObject.GetComponentInChildren<Script_SpriteStudio_Root>();
    // Swaps the requester texture for the asset stored in assets under the live card's
    // TransparentFullAssetCode.
    ssRoot.SetMaterialTexture(TextureName.Requester, assets, raidLive.Live.Card.TransparentFullAssetCode);

    var nameObjectMap = gameObject.GetNameObjectMap();
    // TransformBinder keeps these labels on the named motion nodes as the animation moves them.
    titleTextView.Level.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectName.LevelAndCount]);
    titleTextView.CharacterComment.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectName.TitleRequesterVoice]);

    foreach (var titleChar in titleTextView.TitleChars)
    {
      var i = titleTextView.TitleChars.IndexOf(titleChar);
      // Label i binds to node title_cap(i+1); the motion needs one such node per label, or the
      // name map lookup throws.
      var position = nameObjectMap[string.Format("{0}{1}", ObjectName.PrefixTitleCap, i + 1)];
      titleChar.AddComponent<TransformBinder>().Bind(position);
    }

    var callback = new Dictionary<string, Action>();
    callback.Add(CallbackKey.ShowBackground, () =>
    {
      showBackground();

    });

    callback.Add(CallbackKey.AppearLevelAndCount, () =>
    {
      // CheerLoop is started here with true as its third argument and is not stopped anywhere in
      // this method.
      CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.CheerLoop, 1f, true);
      titleTextView.Level.SetActive(true);
    });

    callback.Add(CallbackKey.DisappearLevelAndCount, () =>
    {
      titleTextView.Level.SetActive(false);
    });

    callback.Add(CallbackKey.AppearRequesterVoice, () =>
    {
      achievementRatio.Show();
      titleTextView.CharacterComment.SetActive(true);
    });

    callback.Add(CallbackKey.DisappearRequesterVoice, () =>
    {
      titleTextView.CharacterComment.SetActive(false);
    });

    callback.Add(CallbackKey.AppearCharacterIcons, () =>
    {
      // characterAnimator must already have a unit from StandByUnit, because PlayAppearIcons reads
      // its cards.
      characterAnimator.PlayAppearIcons();
    });

    // Each title label gets its own appear callback (appear_title_cap1, appear_title_cap2, ...),
    // which activates it and runs a TweenA from 0 toward 1. Labels start hidden, so each one shows
    // only when its key fires.
    foreach (var titleChar in titleTextView.TitleChars)
    {
      var i = titleTextView.TitleChars.IndexOf(titleChar);
      var titleCap = titleChar;
      var key = string.Format("{0}{1}", CallbackKey.PrefixAppearTitleCap, i + 1);
      callback.Add(key, () =>
      {
        titleCap.SetActive(true);
        TweenA.Add(titleCap.gameObject, 0.2f, 1F).From(0F);
      });
      titleChar.SetActive(false);
    }

    callback.Add(CallbackKey.DisappearTitle, () =>
    {
      foreach (var titleChar in titleTextView.TitleChars)
      {
        titleChar.gameObject.SetActive(false);
      }
    });

    // Pause stops the motion and waits for one tap; the tap restarts the motion and removes its
    // own handler, so later taps do nothing.
    callback.Add(CallbackKey.Pause, () =>
    {
      gameObject.Pause();

      tapEventListener.onClick = _go =>
      {
        gameObject.Restart();
        tapEventListener.onClick = null;
      };
    });

    callback.Add(CallbackKey.DisappearRequester, () =>
    {
      CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Shine);
    });

    gameObject.SetCallBack(callback);

    // Level and comment start hidden; their appear callbacks show them at the motion's chosen
    // moments.
    titleTextView.Level.SetActive(false);
    titleTextView.CharacterComment.SetActive(false);
    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Announce);
  }

  /// <summary>
  /// Unlike the title, the result motions have an empty finish callback, so completion is reached
  /// only through a tap after the requester voice appears.
  /// </summary>
  public void PlayLose(Action completion)
  {
    loseTextView = this.ParentController().AddView<LiveLoseTextView>(LiveLoseTextView.Prefab, LayerDefine.LayerDepth.GameLayerL2);
    loseTextView.Initialize(raidLive);

    var prefab = liveAnimationAsset.GetRootPrefab(PartsRootName.Lose);
    motionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL1);

    var gameObject = motionView.PlayOnce(prefab, Vector3.zero, false, _go =>
    {

    });

    var ssRoot = gameObject.GetComponentInChildren<Script_SpriteStudio_Root>();
    ssRoot.SetMaterialTexture(TextureName.Requester, assets, raidLive.Live.Card.TransparentFullAssetCode);

    var nameObjectMap = gameObject.GetNameObjectMap();
    loseTextView.CharacterComment.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectName.WinRequesterVoice]);

    var callback = new Dictionary<string, Action>();

    callback.Add(CallbackKey.AppearRequesterVoice, () =>
    {
      loseTextView.CharacterComment.SetActive(true);

      // The tap handler is installed only after the 0.5 second wait, so earlier taps do nothing;
      // completion is called directly and must not be null.
      var actionChainManager = ActionChainManager.Create(this.gameObject);
      //一定時間待機してから
      actionChainManager.Wait(0.5f);
      // キャラクタ台詞にてライブ結果を遷移
      actionChainManager.Add(() =>
      {
        tapEventListener.onClick = _go =>
        {
          tapEventListener.onClick = null;
          completion();
        };
      });
      actionChainManager.Execute();

    });

    gameObject.SetCallBack(callback);

    loseTextView.CharacterComment.SetActive(false);
  }

  /// <summary>
  /// Same flow as PlayLose, but with the win motion, the win text view, and the Shine sound at the
  /// start.
  /// </summary>
  public void PlayWin(Action completion)
  {
    winTextView = this.ParentController().AddView<LiveWinTextView>(LiveWinTextView.Prefab, LayerDefine.LayerDepth.GameLayerL2);
    winTextView.Initialize(raidLive);

    var prefab = liveAnimationAsset.GetRootPrefab(PartsRootName.Win);
    motionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL1);

    var gameObject = motionView.PlayOnce(prefab, Vector3.zero, false, _go =>
    {

    });

    var ssRoot = gameObject.GetComponentInChildren<Script_SpriteStudio_Root>();
    ssRoot.SetMaterialTexture(TextureName.Requester, assets, raidLive.Live.Card.TransparentFullAssetCode);

    var nameObjectMap = gameObject.GetNameObjectMap();
    // The comment binds to the same balloon node that the lose sequence uses.
    winTextView.CharacterComment.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectName.WinRequesterVoice]);

    var callback = new Dictionary<string, Action>();

    callback.Add(CallbackKey.AppearRequesterVoice, () =>
    {
      winTextView.CharacterComment.SetActive(true);

      var actionChainManager = ActionChainManager.Create(this.gameObject);
      //一定時間待機してから
      actionChainManager.Wait(0.5f);
      // キャラクタ台詞にてライブ結果を遷移
      actionChainManager.Add(() =>
      {
        tapEventListener.onClick = _go =>
        {
          tapEventListener.onClick = null;
          completion();
        };
      });
      actionChainManager.Execute();

    });

    gameObject.SetCallBack(callback);
    winTextView.CharacterComment.SetActive(false);

    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Shine);
  }
}
