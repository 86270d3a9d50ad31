/*
 * Opens and closes a car's bonnet, boot and two front doors by clicks, as a per-frame state
 * machine on carstate. A click that raycasts onto one of the four parts while idle picks an open
 * or close state from that part's flag. Each later frame turns the part 2 degrees about a local
 * axis until its local Euler angle passes a limit, then sets the flag and returns to DefaultState.
 * isTouch stays false during any animation, so clicks are refused until a DefaultState frame sets
 * it back.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
    /// <summary>
    /// Public, so setting it from elsewhere also starts an animation. DefaultState is idle.
    /// </summary>
    public CarState carstate;
    public GameObject carBonnet;
    public GameObject carBoot;
    public GameObject LeftDoor;
    public GameObject RightDoor;

    /// <summary>
    /// Each flag becomes true when its part finishes opening and false when it finishes closing.
    /// The next click on the part uses it to choose direction.
    /// </summary>
    bool iscarBonnet;
    bool iscarBoot;
    bool isLeftDoor;
    bool isRightDoor;

    bool isTouch = true;

    // Update is called once per frame
    void Update()
    {
        print(LeftDoor.transform.localEulerAngles.y);
        switch (carstate)
        {
            case CarState.DefaultState:
                // isTouch returns to true only in this case. A click in the same frame an
                // animation ends is still refused, and input works from the following frame.
                isTouch = true;
                break;
            case CarState.CarBonnet_Open:
                isTouch = false;
                carBonnet.transform.Rotate(Vector3.left * 2,Space.Self);
                // localEulerAngles reads 0 to 360, so turning -x from 0 reads 358, 356 and so on.
                // It stops at 310 after 25 frames, about 50 degrees open, assuming it started near
                // 0.
                if (carBonnet.transform.localEulerAngles.x <= 310)
                {
                    iscarBonnet = true;
                    carstate = CarState.DefaultState;
                }
                break;
            case CarState.CarBonnet_Close:
                isTouch = false;
                carBonnet.transform.Rotate(Vector3.right * 2, Space.Self);
                // From 310 the reading climbs 312 … 358, then wraps to 0, which meets the limit.
                if (carBonnet.transform.localEulerAngles.x <= 2)
                {
                    iscarBonnet = false;
                    carstate = CarState.DefaultState;
                }
                break;
            case CarState.CarBoot_Open:
                isTouch = false;
                carBoot.transform.Rotate(Vector3.right * 2, Space.Self);
                // Euler x reads back at most 90 and not always exactly 90 there, so the step that
                // reaches 90 is caught from 89.
                if (carBoot.transform.localEulerAngles.x >= 89)
                {
                    iscarBoot = true;
                    carstate = CarState.DefaultState;
                }
                break;
            case CarState.CarBoot_Close:
                isTouch = false;
                carBoot.transform.Rotate(Vector3.left * 2, Space.Self);
                // Falling by 2 from about 90, it stops the first time the reading is 2 or less.
                if (carBoot.transform.localEulerAngles.x <= 2)
                {
                    iscarBoot = false;
                    carstate = CarState.DefaultState;
                }
                break;
            case CarState.LeftDoor_Open:
                isTouch = false;
                LeftDoor.transform.Rotate(Vector3.up * 2, Space.Self);
                // From 0 this takes 30 frames to reach 60.
                if (LeftDoor.transform.localEulerAngles.y >= 60)
                {
                    isLeftDoor = true;
                    carstate = CarState.DefaultState;
                }
                break;
            case CarState.LeftDoor_Close:
                isTouch = false;
                LeftDoor.transform.Rotate(Vector3.down * 2, Space.Self);
                if (LeftDoor.transform.localEulerAngles.y <= 2)
                {
                    isLeftDoor = false;
                    carstate = CarState.DefaultState;
                }
                break;
            case CarState.RightDoor_Open:
                isTouch = false;
                RightDoor.transform.Rotate(Vector3.down * 2, Space.Self);
                // The right door opens the other way, reading 358, 356 … down to 300, again 60
                // degrees.
                if (RightDoor.transform.localEulerAngles.y <= 300)
                {
                    isRightDoor = true;
                    carstate = CarState.DefaultState;
                }
                break;
            case CarState.RightDoor_Close:
                isTouch = false;
                print(RightDoor.transform.localEulerAngles.y);
                RightDoor.transform.Rotate(Vector3.up* 2, Space.Self);
                // Closing climbs back through 358 and stops once the reading wraps to 2 or less.
                if (RightDoor.transform.localEulerAngles.y <= 2)
                {
                    isRightDoor = false;
                    carstate = CarState.DefaultState;
                }
                break;
            default:
                break;
        }
        // The frame the button is released skips the raycast entirely.
        if (Input.GetMouseButtonUp(0))
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The ray is cast every frame, but only a button-down frame while idle changes state.
        if (Physics.Raycast(ray, out hit))
        {
            GameObject hitObj = hit.collider.gameObject;
            print("你点击到了："+ hitObj.name);
            if (hitObj != null)
            {
                //标记点击的位置
                Debug.DrawLine(ray.origin, hit.point, Color.red);
                if (Input.GetMouseButtonDown(0) && isTouch)
                {
                    // The check order is bonnet, boot, right door, then left door. A hit counts
                    // only when the collider sits on the part itself, so any other collider does
                    // nothing.
                    if (hitObj == carBonnet)
                    {
                        if (!iscarBonnet)
                        {
                            carstate = CarState.CarBonnet_Open;
                        }
                        else
                        {
                            carstate = CarState.CarBonnet_Close;
                        }
                    }
                    else if (hitObj == carBoot)
                    {
                        if (!iscarBoot)
                        {
                            carstate = CarState.CarBoot_Open;
                        }
                        else
                        {
                            carstate = CarState.CarBoot_Close;
                        }
                    }
                    else if (hitObj == RightDoor)
                    {
                        if (!isRightDoor)
                        {
                            carstate = CarState.RightDoor_Open;
                        }
                        else
                        {
                            carstate = CarState.RightDoor_Close;
                        }
                    }
                    else if (hitObj == LeftDoor)
                    {
                        if (!isLeftDoor)
                        {
                            carstate = CarState.LeftDoor_Open;
                        }
                        else
                        {
                            carstate = CarState.LeftDoor_Close;
                        }
                    }
                }
            }

        }
    }
}
