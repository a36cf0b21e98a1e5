/*
 * Shows a device camera stream on a UITexture. Awake caches the camera list and the texture's
 * starting rotation. InitializeDevice starts a WebCamTexture for one camera and sets its
 * mirroring, after which Update rotates the texture each frame to follow the stream's reported
 * rotation. OnDisappear stops the stream.
 */
using UnityEngine;

/// <summary>
/// カメラのストリーム表示を管理する
/// </summary>
public class WebCamManager : MonoBehaviour
{
    // スクリーンに投影するテクスチャ
    [SerializeField]
    private UITexture screenTexture;

    // 利用できるカメラの情報
    private WebCamDevice[] webCamDevices;

    // バックカメラかフロントカメラのストリーム情報
    private WebCamTexture currentWebcamTexture;

    // スクリーンの初期回転
    private Quaternion baseRotation;

    /// <summary>初期化中かどうか</summary>
    private bool initializing;

    /// <summary>利用できるカメラの数</summary>
    public int DeviceCount
    {
        get
        {
            if (webCamDevices != null && webCamDevices.Length > 0) {
                return webCamDevices.Length;
            } else {
                return 0;
            }
        }
    }

    private void Awake()
    {
        initializing = true;

        // カメラの数を取得
        webCamDevices = WebCamTexture.devices;

        // screenTexture の初期状態を保つ
        baseRotation = screenTexture.transform.rotation;
    }

    private void Update()
    {
        if (initializing == false && currentWebcamTexture != null) {
            // The rotation is rebuilt from the starting rotation each frame. For example, a
            // videoRotationAngle of 90 turns the texture 90 degrees about the view axis from where
            // Awake found it.
            screenTexture.transform.rotation = baseRotation * Quaternion.AngleAxis(currentWebcamTexture.videoRotationAngle, Vector3.forward);
        }
    }

    public void OnDisappear()
    {
        if (currentWebcamTexture != null && currentWebcamTexture.isPlaying) {
            currentWebcamTexture.Stop();
        }
    }

    /// <summary>カメラを使える状態かどうかを確認します</summary>
    public bool IsAvailable()
    {
        return DeviceCount > 0;
    }

    public void InitializeDevice(int cameraIndex)
    {
        if (cameraIndex < 0 || cameraIndex >= DeviceCount) {
            // 範囲外のインデックスなら何もしない
            return;
        }

        WebCamDevice device = webCamDevices[cameraIndex];

        currentWebcamTexture = new WebCamTexture(device.name, Screen.width, Screen.height, new AppSetting().FrameRate);

        screenTexture.mainTexture = currentWebcamTexture;
        currentWebcamTexture.Play();

        Vector3 textureScale = Vector3.one;

        // The y scale is flipped when the stream is vertically mirrored and the x scale for a
        // front camera, so a mirrored front camera ends with a scale of (-1, -1, 1).
        if (currentWebcamTexture.videoVerticallyMirrored) {
            textureScale.y = -1f;
        }

        if (device.isFrontFacing) {
            textureScale.x *= -1f;
        }

        screenTexture.transform.localScale = textureScale;

        // カメラの初期化完了
        initializing = false;
    }

    public int FindRearIndex()
    {
        if (!IsAvailable()) {
            return -1;
        }

        for (int i = 0; i < DeviceCount; i++) {
            if (!webCamDevices[i].isFrontFacing) {
                return i;
            }
        }

        // Returns -1 with no cameras, otherwise the index of the first rear camera, or 0 when
        // every camera faces front.
        return 0;
    }
}
