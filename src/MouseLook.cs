/*
 * Turns the object from accumulated, smoothed mouse movement while the cursor is locked, and keeps
 * one shared instance across scene loads. Escape or releasing the right mouse button frees the
 * cursor and pauses looking, and releasing the left button locks it again.
 */
using UnityEngine;
using TeamUtility.IO;

[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class MouseLook : MonoBehaviour 
{
	private static MouseLook _instance;
	public static MouseLook instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MouseLook>();
				DontDestroyOnLoad(_instance.gameObject);
			}
				
			return _instance;
		}
	}
	
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			if (this != _instance)
			{
				Destroy(this.gameObject);
			}
		}
	}


 	[Range(0.1f, 10f)]
 	public float sensitivity = 5f;
	
	[Range(0.01f, 1f)]
 	public float smoothing = 0.05f;
	
	public Vector2 yclamp = new Vector2(-40.0f, 40.0f);
	private Vector2 _mouse, _smooth;
	
	public  bool invertY;
	
	public Vector2 RotationVelocity;
	
	void Start ()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}

	void Update ()
	{
		if (InputManager.GetKeyDown(KeyCode.Escape) || InputManager.GetMouseButtonUp(1))
		{
			Screen.lockCursor = false;
			Screen.showCursor = true;			
		}				
		
		if (InputManager.GetMouseButtonUp(0))
		{
			Screen.lockCursor = true;
 			Screen.showCursor = false;			
		}
			
 		if (!Screen.lockCursor) return;
		
		// Offsets add up in degrees: with sensitivity 5 and a Mouse Y of 2, pitch moves by -10
		// unless invertY is set. Only pitch is clamped, so yaw can grow without limit.
		_mouse.y += InputManager.GetAxis("Mouse Y") * sensitivity * (invertY ? 1 : -1);
		_mouse.x += InputManager.GetAxis("Mouse X") * sensitivity;

		// Clamp Y Value
		_mouse.y = Mathf.Clamp (_mouse.y, yclamp.x, yclamp.y);
 
		_smooth.x = Mathf.SmoothDamp (_smooth.x, _mouse.x, ref RotationVelocity.x, smoothing);
		_smooth.y = Mathf.SmoothDamp (_smooth.y, _mouse.y, ref RotationVelocity.y, smoothing);
 
		// The rotation is rebuilt from identity each frame, so the smoothed totals act as absolute
		// angles.
		transform.localRotation = Quaternion.identity;
		transform.Rotate(_smooth.y, _smooth.x, 0);
 	}
}
