/*
 * Opens a URL in the platform browser after an optional confirmation sound and a half-second delay
 * run through ActionChainManager, then calls onComplete.
 */
using System;
using GameKit;

public class BrowserService : Service<BrowserService>
{
    private void OpenURL(string url)
    {
        UnityEngine.Application.OpenURL(url);
    }

    public void OpenURL(string url, Action onComplete = null, bool isPlaySE = true)
    {
        //秒数は感度にも依存する
        float secondOfTimeLag = 0.5f;

        if (isPlaySE)
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
        }

        ActionChainManager actionChainManager = ActionChainManager.Create(gameObject);
        actionChainManager.Wait(secondOfTimeLag);
        actionChainManager.Add(() =>
        {
            // With one argument, this call binds to the private overload, which opens the URL
            // directly instead of starting another delayed chain.
            OpenURL(url);
            if (onComplete != null)
            {
                onComplete();
            }
        });
        actionChainManager.Execute();
    }
}
