/*
 * Static helpers for input and coordinate conversion, using camera figures that CameraAwake
 * supplies through SetCameraData. Pointer ids below zero stand for mouse buttons, and other ids
 * are touch finger ids. Positions are converted from screen pixels into camera units.
 */
using UnityEngine;

public class RenterixTouch{
    //カメラデータ
    static float m_cameraDeviceScale;
    static float m_CameraSize;
    static float m_developAspect;
    static float m_screenWidth;
    static float m_screenHeight;

    //カメラ情報をセットする
    public static void SetCameraData(float size,float scale ,float developAspect,float screenWidth,float screenHeight){
        m_CameraSize = size;
        m_cameraDeviceScale = scale;
        m_developAspect = developAspect;
        m_screenWidth = screenWidth;
        m_screenHeight = screenHeight;
    }

    //タッチされているか
    public static bool IsTouch(){
        if(Input.touchCount>0){
            for (int ii = 0; ii < Input.touchCount; ii++)
            {
                if (Input.GetTouch(ii).phase == TouchPhase.Began)
                {
                    return true;
                }
            }
        }else{
            if (Input.GetMouseButtonDown(0)){
                return true;
            }
        }
        return false;
    }

    //タッチポイントの座標をげっと
    public static Vector2 GetTouchPos(int pointerId){
        Vector2 touchPoint = new Vector2();
        if(pointerId<0){
            touchPoint = Input.mousePosition;
        }else{
            for(int ii=0;ii<Input.touchCount;ii++){
                if(Input.touches[ii].fingerId==pointerId){
                    touchPoint = Input.touches[ii].position;
                }

            }
        }
        // Computes units per pixel: twice the base size over the device scale is the world height
        // shown. A base of 5, a scale of 0.75 and a height of 1200 pixels give about 0.011. An id
        // with no matching finger yields zero.
        float scale = m_CameraSize * 2 / Screen.height / m_cameraDeviceScale;
        return touchPoint*scale;
    }
    //フルスクリーン補正座標へ変換
    public static Vector2 ChangeScreenPos(Vector2 pos){
        float scale = m_CameraSize * 2 / Screen.height / m_cameraDeviceScale;
        // Removes the margin outside the design area. On a screen narrower than the design, the
        // extra height is split between top and bottom; otherwise the extra width is split between
        // left and right.
        if(m_cameraDeviceScale<1.0f){
            pos.y -= (Screen.height - Screen.width/ m_developAspect) * scale/2;
        }else{
            pos.x -= (Screen.width - Screen.height * m_developAspect) * scale/2;
        }
        return pos;
    }
    //ゲーム内座標へ変換
    public static Vector2 ChageGamePos(GameObject obj)
    {
        return ChangeGamePos(obj);
    }
    public static Vector2 ChangeGamePos(GameObject obj)
    {
        Vector3 pos = obj.transform.position;
        // Moves the origin from the design area's centre to its bottom-left corner. The z value is
        // dropped in the Vector2 result.
        pos.x += m_screenWidth/2;
        pos.y += m_screenHeight/2;
        return pos;
    }

    //次に添えられているか
    public static bool IsTouch(int pointerId){
        if(pointerId<0){
            // An id of -1 reads mouse button 0, and -2 reads button 1.
            return Input.GetMouseButton(-1-pointerId);
        }else{
            for (int ii = 0; ii < Input.touchCount; ii++){
                if (Input.touches[ii].fingerId == pointerId){
                    return Input.touches[ii].phase != TouchPhase.Ended;
                }
            }
        }
        return false;
    }
}
