/*
 * Moves the train toward RouteController's target. Each fixed step it reads throttle from the
 * speed slider, eases speed toward maxSpeed times throttle, turns toward the target and moves
 * forward through the Rigidbody. It also widens the follower's damper with speed and reloads
 * maxSpeed from Stats whenever the damage event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainEngine : MonoBehaviour {

	public static TrainEngine Instance;

	float _vertical;
	public float vertical {
		get {
			return _vertical;
		}
		set {
			_vertical = Mathf.Clamp01 (value);
		}
	}
    public Slider speedUI;
    public bool isEventTrain;
	public string speedometer;
	public RouteController follower;
	public string displaySpeed = string.Empty;
    public float maxSpeed;

    public float speed;
	public float angularSpeed;
	public float acceleration;
	public Transform target;
    public bool fixY;

	public float koefSpeed = 3.6f;
	private float fixedY;
    private Rigidbody rbTrain;

    void Awake(){
		Instance = this;
		if (follower) {
			target = follower.target;
		}
		fixedY = transform.position.y;
        rbTrain = GetComponent<Rigidbody>();

        maxSpeed = Stats.GetSpeedTrain(TrainSpawnManager.NameTrain);

        GameController.damageEvent += SetWear;
    }

    void OnDestroy()
    {
        GameController.damageEvent -= SetWear;
    }

	void Start () {
    }

	private Vector3 t;
	private Vector3 pos;
	private Quaternion toRot;
	private Quaternion rot;

	public void FixedUpdate () {
        // Writing the field directly bypasses the vertical setter, so the slider value is not
        // clamped.
        _vertical = speedUI.value;
        var currentSpeed = speed;
		speed = Mathf.Lerp (speed, maxSpeed * vertical, Time.deltaTime * acceleration);
		// A drop is applied twice: when Lerp lowers speed, the same drop is taken again, so 10
		// easing to 8 ends at 6.
		if (currentSpeed > speed)
			speed -= currentSpeed - speed;
		
		speedometer = (speed * koefSpeed).ToString("0.0") + "\n" + displaySpeed;

		// The arrival radius is speed/5 but at least 5, so it only grows once speed passes 25.
		follower.damper = speed / 5;
		if (follower.damper < 5)
			follower.damper = 5;

		angularSpeed = speed / 10;
		if (angularSpeed < 5)
			angularSpeed = 5;

		t = target.position - transform.position;
		if (fixY)
			t.y = fixedY;
		
		toRot = Quaternion.LookRotation(t);
		rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);
		if (fixY)
			rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
		transform.rotation = rot;

		pos = transform.position + transform.forward * speed * Time.deltaTime;
		if (fixY)
			pos.y = fixedY;
        rbTrain.MovePosition(pos);
	}

    void SetWear()
    {
        maxSpeed = Stats.GetSpeedTrain(TrainSpawnManager.NameTrain);
    }
}
