/*
 * Plays a BGM for bgm.TrialPlaySecond seconds and then hands playback back to the parent
 * controller's BGM. It does this through one action chain that is replaced on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgmTrialPlayer : MonoBehaviour
{
    GameKit.ActionChainManager actionChain;

    public void PlayTrial(Bgm bgm, Dictionary<string, Asset> assetDictionary)
    {
        // Cancelling the pending chain keeps an earlier trial's timed StopTrial from cutting the
        // new sample short.
        if (actionChain != null)
        {
            actionChain.Disable();
            Destroy(actionChain);
        }

        actionChain = GameKit.ActionChainManager.Create(gameObject);
        actionChain.Add(() =>
        {
            var bgmAssetCode = bgm.BgmAssetCode;
            CommonAudioPlayer.PlayBGM(bgmAssetCode, 1.0F, true);
        });
        actionChain.Wait(bgm.TrialPlaySecond);
        actionChain.Add(() =>
        {
            StopTrial(bgm);
        });
        actionChain.Execute();
    }

    public void StopTrial(Bgm bgm)
    {
        if (actionChain != null)
        {
            actionChain.Disable();
            Destroy(actionChain);
        }

        // The parent controller's BGM resumes whether the timer ran out or StopTrial was called
        // directly.
        var controller = this.ParentController();
        controller.PlayBGM();
    }
}
