/*
 * Holds one MainCamera, whose Camera sits on a new GameObject created with the manager.
 */
using UnityEngine;

public class MainCamera
{
    public Camera pCamera { get; } = new GameObject("MainCamera").AddComponent<Camera>();
}

public class CameraManager : SingletonNoMono<CameraManager>
{
    public MainCamera pMainCamera { get; } = new MainCamera();
}
