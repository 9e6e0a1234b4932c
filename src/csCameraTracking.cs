using UnityEngine;

/// <summary>
/// Keeps the camera over mTargetObject (the player unless a script picks another; null stops
/// following). ChangeTarget and ChangeCameraSize call their listener back with the tag once the
/// camera arrives or the zoom ends; an empty tag calls nothing back.
/// </summary>
public class csCameraTracking : MonoBehaviour
{
	public GameObject mCamera;			// the object with the Camera; this one unless set
	public GameObject mTargetObject;
	public float mSpeed = 20f;			// world units a second

	private csEventReceiver mTargetListener;
	private string mTargetTag = string.Empty;

	private Camera mCameraCom;
	private float mSizeFrom;
	private float mSizeTo;
	private float mSizeTime;
	private float mSizeTimer = -1f;
	private csEventReceiver mSizeListener;
	private string mSizeTag = string.Empty;

	void Awake()
	{
		if (mCamera == null)
			mCamera = gameObject;
		mCameraCom = mCamera.GetComponent<Camera>();
	}

	void Start()
	{
		if (mTargetObject == null)
			mTargetObject = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>().mPlayerObject;
	}

	void Update()
	{
		if (mTargetObject != null)
		{
			Vector2 pos = Vector2.MoveTowards(transform.position, mTargetObject.transform.position, Time.deltaTime * mSpeed);
			transform.position = new Vector3(pos.x, pos.y, transform.position.z);

			if (mTargetListener != null && pos.x == mTargetObject.transform.position.x && pos.y == mTargetObject.transform.position.y)
			{
				csEventReceiver listener = mTargetListener;
				mTargetListener = null;
				listener.Listener(mTargetTag, null);
			}
		}

		if (mSizeTimer >= 0f)
		{
			mSizeTimer += Time.deltaTime;
			float rate = (mSizeTimer < mSizeTime) ? mSizeTimer / mSizeTime : 1f;
			mCameraCom.orthographicSize = mSizeFrom + (mSizeTo - mSizeFrom) * rate;
			if (rate >= 1f)
			{
				mSizeTimer = -1f;
				if (mSizeListener != null && !string.IsNullOrEmpty(mSizeTag))
					mSizeListener.Listener(mSizeTag, null);
			}
		}
	}

	/// <summary>
	/// Pans to _target at _speed world units a second and keeps following it.
	/// </summary>
	public void ChangeTarget(GameObject _target, float _speed, csEventReceiver _listener = null, string _tag = null)
	{
		mTargetObject = _target;
		mSpeed = _speed;
		mTargetListener = string.IsNullOrEmpty(_tag) ? null : _listener;
		mTargetTag = _tag;
	}

	/// <summary>
	/// Zooms the orthographic size to _size over _time seconds.
	/// </summary>
	public void ChangeCameraSize(float _size, float _time, csEventReceiver _listener = null, string _tag = null)
	{
		mSizeFrom = mCameraCom.orthographicSize;
		mSizeTo = _size;
		mSizeTime = _time;
		mSizeTimer = 0f;
		mSizeListener = _listener;
		mSizeTag = _tag;
	}
}
