/*
 * Collects device, graphics, CPU and memory details from Unity's SystemInfo into one multi-line
 * string at Start and draws it as a GUI label on every OnGUI pass, for on-screen inspection.
 */
using UnityEngine;

public class ICSystemInfo : MonoBehaviour {
    private string systemInfo;
    private string simpleInfo;
    void Start()
    {
        // The string is built once, so it shows the values as they were at Start. Each entry is a
        // label followed by the value's default ToString, so booleans print as True or False and
        // enums print by name; systemMemorySize is in megabytes.
        systemInfo = "\tTitle:当前系统基础信息：" +
                       "\n设备模型：" + SystemInfo.deviceModel +
                       "\n设备名称：" + SystemInfo.deviceName +
                       "\n设备类型：" + SystemInfo.deviceType +
                       "\n设备唯一标识符：" + SystemInfo.deviceUniqueIdentifier +
                       "\n显卡标识符：" + SystemInfo.graphicsDeviceID +
                       "\n显卡设备名称：" + SystemInfo.graphicsDeviceName +
                       "\n显卡厂商：" + SystemInfo.graphicsDeviceVendor +
                       "\n显卡厂商ID:" + SystemInfo.graphicsDeviceVendorID +
                       "\n显卡支持版本:" + SystemInfo.graphicsDeviceVersion +
                       "\n显卡支持Shader层级：" + SystemInfo.graphicsShaderLevel +
                       "\n支持最大图片尺寸：" + SystemInfo.maxTextureSize +
                       "\nnpotSupport：" + SystemInfo.npotSupport +
                       "\n操作系统：" + SystemInfo.operatingSystem +
                       "\nCPU处理核数：" + SystemInfo.processorCount +
                       "\nCPU类型：" + SystemInfo.processorType +
                       "\nsupportedRenderTargetCount：" + SystemInfo.supportedRenderTargetCount +
                       "\nsupports3DTextures：" + SystemInfo.supports3DTextures +
                       "\nsupportsAccelerometer：" + SystemInfo.supportsAccelerometer +
                       "\nsupportsComputeShaders：" + SystemInfo.supportsComputeShaders +
                       "\nsupportsGyroscope：" + SystemInfo.supportsGyroscope +
                       "\nsupportsImageEffects：" + SystemInfo.supportsImageEffects +
                       "\nsupportsInstancing：" + SystemInfo.supportsInstancing +
                       "\nsupportsLocationService：" + SystemInfo.supportsLocationService +
                       "\nsupportsRenderTextures：" + SystemInfo.supportsRenderTextures +
                       "\nsupportsRenderToCubemap：" + SystemInfo.supportsRenderToCubemap +
                       "\nsupportsShadows：" + SystemInfo.supportsShadows +
                       "\nsupportsSparseTextures：" + SystemInfo.supportsSparseTextures +
                       "\nsupportsVibration：" + SystemInfo.supportsVibration +
                       "\n内存大小：" + SystemInfo.systemMemorySize;
    }
    void OnGUI()
    {
        // GUILayout.Label places the text in the automatic layout area, which starts at the
        // top-left of the screen, on each GUI event.
        GUILayout.Label(systemInfo);
    }
}
