/*
 * Touch control for the object it is attached to. One finger swiping sideways spins the object
 * about its own up axis. When canScale is set, two fingers pinch to scale it evenly on all axes.
 * The scale found in Awake is kept as startScale; OnEnable restores it and zeroes the rotation,
 * and both pinch step size and lower limit are measured against it.
 */
using UnityEngine;

public partial class Rotation : MonoBehaviour
{
    Touch oldTouch1;  //上次触摸点1(手指1)
    Touch oldTouch2;  //上次触摸点2(手指2)
    public bool canScale=true;
    Vector3 startScale;

    private void Awake()
    {
        startScale = this.gameObject.transform.localScale;
    }

    private void OnEnable()
    {
        this.gameObject.transform.eulerAngles = Vector3.zero;
        // Awake has already run, so startScale is zero only when the object was zero-scaled.
        // Restoring zero would hide the object.
        if(startScale != Vector3.zero)
        {
            this.gameObject.transform.localScale = startScale;
        }
        
    }

    void Update () 
    {
        //没有触摸，就是没有手指碰触屏幕
        if(Input.touchCount <= 0)
        {
            return;
        }
        // Rotation runs only for exactly one touch, so a two-finger pinch never also spins the
        // object.
        if (Input.touchCount == 1) //移动手指(左右)控制地球Y轴
        {
            Touch moveFinger = Input.GetTouch(0);
            Vector2 deltaPos = moveFinger.deltaPosition;
            // The horizontal swipe turns the object by deltaPos.x / 10 degrees, so 30 px to the
            // right gives -3 degrees about up. Mostly vertical swipes do nothing.
            if (Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y))
            {
                //执行左右旋转
                this.gameObject.transform.Rotate(-(Vector3.up) * (deltaPos.x) / 10, Space.Self);
            }
            else if (Mathf.Abs(deltaPos.x) < Mathf.Abs(deltaPos.y))
            {
            }
        }
        //如果两只手指碰触屏幕，则是实现缩放效果
        if (canScale && Input.touchCount > 1)
        {
                //获取第1根手指碰触屏幕的位置
                Touch finger1Pos = Input.GetTouch(0);
                //获取第2根手指碰触屏幕的位置
                Touch finger2Pos = Input.GetTouch(1);



                // On the frame the second finger lands, only the pair is recorded. The first
                // distance comparison then uses this frame's touches rather than an older pair.
                if (finger2Pos.phase == TouchPhase.Began)
                {
                    oldTouch1 = finger1Pos;
                    oldTouch2 = finger2Pos;
                    return;
                }

                //计算移动之前两根手指之间的距离
                float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
                //计算移动之后两根手指之间的距离
                float newDistance = Vector2.Distance(finger1Pos.position, finger2Pos.position);
                //计算两根手指距离改变的程度
                float scaleFigner = newDistance - oldDistance;
                //计算要缩放对象的缩放系数
                float scaleValue = scaleFigner / 100 * startScale.x;
                //获取得到要缩放对象的缩放比例
                Vector3 setScale = this.gameObject.transform.localScale;
                //根据手指动态更改要缩放对象的缩放比例
                Vector3 ScalexYZ = new Vector3(setScale.x + scaleValue, setScale.y + scaleValue, setScale.z + scaleValue);

                // Each axis grows by the distance change / 100 × startScale.x. Fingers moving 50
                // px apart with startScale.x 2 add 1 to every axis. A step is refused once any
                // axis would be at or below 10% of its start, which floors shrinking there.
                if (ScalexYZ.x > startScale.x * 0.1f && ScalexYZ.y > startScale.y * 0.1f && ScalexYZ.z > startScale.z * 0.1f)
                {
                    this.gameObject.transform.localScale = ScalexYZ;
                }

                //记录触摸点，供下次使用
                oldTouch1 = finger1Pos;
                // The pair is stored even when a step was refused, so the next frame compares from
                // the current spread.
                oldTouch2 = finger2Pos;
        }
        
    }
}
