/*
 * Turns the player body and the camera from mouse input with smoothing. Mouse movement builds an
 * unbounded yaw and a pitch held to ±90 degrees. Each frame the player's world rotation eases
 * toward that yaw, offset by lastRot, and the camera's local rotation eases toward that pitch. The
 * camera therefore only pitches while the body carries the yaw. The clamped xRotation/yRotation
 * pair is read back from the camera's own angles each frame.
 */
using UnityEngine;



public class CameraControllerIS : MonoBehaviour
{
    public Transform player;
    public Vector2 sensitivity;
    Vector2 smooth;
    public float playerSmoothing;
    public float camSmoothing;
    public float turnAngle;
    public float turnSmooth;
    
    public float minClamp, maxClamp;
    
    
    private float xRotation, yRotation;

    float currentX;
    float currentY;
    
    float xVel, yVel;
    
    float angleBetween;
    
    float xRotation2;
    float yRotation2;    
    
    Vector3 lastRot;
    PlayerControllerIS playerController;
    // Use this for initialization
    void Start() {
        playerController = player.GetComponent<PlayerControllerIS>();
    }
    

    // Update is called once per frame
    void Update()
    {
        xRotation += Input.GetAxis("Mouse X") * sensitivity.x;
        yRotation -= Input.GetAxis("Mouse Y") * sensitivity.y;
        xRotation = Mathf.Clamp(xRotation, minClamp, maxClamp);
        yRotation = Mathf.Clamp(yRotation, -90f, 90f);
        
        
        // Moving the mouse up gives a negative pitch, which in Unity tilts the camera upward.
        xRotation2 += Input.GetAxis("Mouse X") * sensitivity.x;
        yRotation2 -= Input.GetAxis("Mouse Y") * sensitivity.y;
        yRotation2 = Mathf.Clamp(yRotation2, -90f, 90f);
        
        
        
        // localEulerAngles runs 0–360, so angles from 90 up are shifted by -360: for example 350
        // becomes -10 and 120 becomes -240.
        if(transform.localEulerAngles.y < 90)
            {
               
                xRotation = transform.localEulerAngles.y;
                currentX = transform.localEulerAngles.y;
            }
        else
            {
                
                xRotation = transform.localEulerAngles.y - 360;
                currentX = transform.localEulerAngles.y - 360;
            }

         
           
            
        if(transform.localEulerAngles.x < 90)
            {
                yRotation = transform.localEulerAngles.x;
                currentY = transform.localEulerAngles.x;
            }
        else
            {
                yRotation = transform.localEulerAngles.x - 360;
                currentY = transform.localEulerAngles.x - 360;
            }




        // The blend factor shrinks as turnSmooth grows: at 60 fps with turnSmooth 2, t ≈
        // 0.0167·10/2 ≈ 0.083 per frame. Slerp clamps t to 1, so a very small value snaps at once.
        player.rotation = Quaternion.Slerp(player.rotation, Quaternion.Euler(0, lastRot.y + xRotation2, 0), Time.deltaTime * 10 / turnSmooth);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(lastRot.x + yRotation2, 0, 0), Time.deltaTime * 10 / camSmoothing);
    } 
}
