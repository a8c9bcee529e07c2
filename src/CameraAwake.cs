/*
 * Keeps one shared main orthographic camera whose size grows so the whole design width fits on
 * narrower screens. Later cameras copy that size, and RenterixTouch receives the figures for
 * converting touch positions.
 */
using UnityEngine;

public class CameraAwake : MonoBehaviour {
	static Camera m_mainCamera = null;
	public static float SCREEN_WIDTH = Screen.width;
	public static float SCREEN_HEIGHT = Screen.height;
	private static float m_deviceSize;
	
	public static void SetScreenSize(float width,float height){
		SCREEN_WIDTH = width;
		SCREEN_HEIGHT = height;
		SetMainCamera();
	}
	
	// Unity呼出。Scene起動直後の初期化処理
	void Awake () {
		Camera camera = this.GetComponent<Camera>();
		//メインカメラを設定する
		if(m_mainCamera==null){
			m_mainCamera = camera;
            m_deviceSize = m_mainCamera.orthographicSize;
			SetMainCamera();
		}else{
			camera.orthographicSize = m_mainCamera.orthographicSize;
		}
	}

    //カメラサイズを再設定する
    public void SetOrthographicSize()
    {
        Camera camera = this.GetComponent<Camera>();
        camera.orthographicSize = m_mainCamera.orthographicSize;
    }
	
	//平行投影カメラの大きさを計算する
	private static void SetMainCamera(){
		if(m_mainCamera==null){
			return;
		}
		float design = SCREEN_WIDTH / SCREEN_HEIGHT;
		// This is the device aspect over the design aspect, clamped to 1. A 4:3 screen against a
		// 16:9 design gives 0.75, so the size becomes base × 1.33 and more height is shown.
		float device = (float)Screen.width / (float)Screen.height / design;
		//デザインよりスマホが薄い場合
		if(device>=1.0f){
			device = 1.0f;
		}
		float size = 1.0f / device;
		
        m_mainCamera.orthographicSize =  m_deviceSize * size;

        RenterixTouch.SetCameraData(m_deviceSize, device,design, SCREEN_WIDTH, SCREEN_HEIGHT);
	}
}
