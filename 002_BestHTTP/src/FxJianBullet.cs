/*
 * Flies this object from one GameObject to another on a ballistic arc lasting flyTime seconds.
 * Horizontal velocity stays constant, while gravity and launch speed are solved so that the arc
 * peaks hight above the higher end. Once within 0.5 units of the target, the object stops moving.
 */
using UnityEngine;

public class FxJianBullet : MonoBehaviour {
    public string 注释;
//    目标点,位置面向随意,设置为target前forward没有改动过.
    public GameObject from;
    public GameObject target;
    public float flyTime=10;
    public float hight=5;
    private Vector3 flySpeed;
    public float speed_y;
    public Vector3 forward=new Vector3(0,0,0);
    private Vector3 xForward;
    private float gvSpeed=1.6f;
    private bool move=true;
	// Use this for initialization
	void Start () {
        Vector3 p=target.transform.position-from.transform.position;
        flySpeed = p / flyTime;
        float downdistance = Mathf.Abs(p.y);

        // Picks the gravity at which rise time plus fall time equals flyTime. With hight 5,
        // flyTime 10 and a level target, gravity is (20 + 0 + 20) / 100 = 0.4. The launch speed is
        // then sqrt(2 × 0.4 × 5) = 2, giving 5 s up and 5 s down.
        gvSpeed = (4 * hight + 2 * downdistance + 4 * Mathf.Sqrt(hight * (hight + downdistance)) )/ flyTime / flyTime;
        if (p.y< 0)
        {
            p.y = 0;
        }
        float sqrt=Mathf.Sqrt(2*gvSpeed*(hight+p.y));
        flySpeed.y = sqrt;
        


        xForward = Vector3.Cross(p, Vector3.up);
        forward = RotateRound(flySpeed, xForward, 90f);
        transform.forward = forward;
	}
    public static Vector3 RotateRound(Vector3 position, Vector3 axis, float angle)
    {
        Vector3 cVector = new Vector3(0, 0, 0);

        Vector3 p = Quaternion.AngleAxis(angle, axis) * (position - cVector);
        Vector3 result = p + cVector;

        return result;
    }

    // Update is called once per frame
    void Update () {
        if(!move)
        {
            return;
        }
        float distance = Vector3.Distance(target.transform.position, transform.position);//当离目标很近时,锁住.
        if(distance<0.5)
        {
            move = false;
        }
        flySpeed.y -= gvSpeed *Time.deltaTime;


        Vector3 step=flySpeed* Time.deltaTime;
        // Vertical step is v·dt − g·dt²/2 using speed_y, the vertical speed from the previous
        // frame; the new speed is then stored. Roll is 180 while rising and 0 while falling.
        step.y = speed_y*Time.deltaTime - gvSpeed* Time.deltaTime* Time.deltaTime/2f;
        speed_y = flySpeed.y;
        transform.position += step;
        forward = RotateRound(flySpeed, xForward, 90f);
        transform.forward = forward;
        Vector3 angles = transform.localEulerAngles;
        angles.z = 180;
        if(step.y<0)
        {
            angles.z = 0;
        }
        transform.localEulerAngles = angles;
	}

    public void OnClear()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
    }
}
