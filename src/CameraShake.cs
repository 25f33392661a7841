/// <summary>
/// Shakes this object's transform, in world or local space by isLocal, around the pose captured in
/// Awake. While shakeIntensity is above zero, each Update moves the position to a random point
/// within a sphere of that radius, jitters each rotation component by up to a fifth of it, and then
/// lowers the intensity by shakeDecay. Once the intensity is zero or below, returnToPos snaps the
/// transform back to the captured pose. BeginShake starts at intensityValue or stops the shake;
/// Shake, and CameraExtension.ShakeCamera through it, sets a given intensity with a fixed decay.
/// </summary>
public class CameraShake : UnityEngine.MonoBehaviour {
	
	public UnityEngine.Vector3 originPosition;
	public UnityEngine.Quaternion originRotation;
	/// <summary>
	/// Subtracted once per Update call and not scaled by frame time, so a faster frame rate makes
	/// the shake end sooner.
	/// </summary>
	public float shakeDecay;
	public float shakeIntensity;
	public float intensityValue;
	
	private UnityEngine.Transform myTrans;
	
	/// <summary>
	/// Read in Awake to pick which pose is captured, so it has to be set before Awake runs.
	/// </summary>
	public bool isLocal;
    	
    	/// <summary>
    	/// A true flag sets that quaternion component to zero during the shake; it does not hold
    	/// the component at its original value.
    	/// </summary>
    	public bool restrictRotX;
    	public bool restrictRotY;
    	public bool restrictRotZ;
    	public bool restrictRotW;
    	
    	public bool returnToPos = true;
	/// <summary>
	/// The origin is captured only here, so if the object moves after Awake, it is still pulled
	/// back to the pose it had at Awake.
	/// </summary>
	void Awake()
	{
		 myTrans = transform;
		 if(!isLocal)
		 {
			originPosition = myTrans.position;
			originRotation = myTrans.rotation;
		 }
		 else
		 {
			originPosition = myTrans.localPosition;
			originRotation = myTrans.localRotation;
		 }
	}
	
	void OnEnable () 
	{
		
	}
	void Update()
	{
		if(shakeIntensity > 0)
		{
			if(!isLocal)
			{
				myTrans.position = originPosition + UnityEngine.Random.insideUnitSphere * shakeIntensity;
				// Example: an intensity of 0.5 offsets each component by a value in [-0.1, 0.1]
				// before any restrict flag is applied.
				myTrans.rotation = new UnityEngine.Quaternion(
												(restrictRotX ? 0 : 1) * (originRotation.x + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotY ? 0 : 1) * (originRotation.y + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotZ ? 0 : 1) * (originRotation.z + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotW ? 0 : 1) * (originRotation.w + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f));
			}
			else
			{
				myTrans.localPosition = originPosition + UnityEngine.Random.insideUnitSphere * shakeIntensity;
				myTrans.localRotation = new UnityEngine.Quaternion(
												(restrictRotX ? 0 : 1) * (originRotation.x + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotY ? 0 : 1) * (originRotation.y + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotZ ? 0 : 1) * (originRotation.z + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotW ? 0 : 1) * (originRotation.w + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f));
				
			}
			// Example: Shake(0.05) with its decay of 0.001 lasts about 50 frames; the value may
			// end slightly below zero, which stops the shake.
			shakeIntensity -= shakeDecay;
		}
		else if(returnToPos)
		{
			if(!isLocal)
			{
				if(myTrans.position != originPosition)
					myTrans.position = originPosition;
				if(myTrans.rotation != originRotation)
					myTrans.rotation = originRotation;
			}
			else
			{
				if(myTrans.localPosition != originPosition)
					myTrans.localPosition = originPosition;
				if(myTrans.localRotation != originRotation)
					myTrans.localRotation = originRotation;
			}
		}
	}
	
	/// <summary>
	/// The current shakeDecay is left as it is, so with a decay of zero the shake goes on until
	/// BeginShake(false).
	/// </summary>
	public void BeginShake(bool boo)
	{
		if(boo)
			shakeIntensity = intensityValue;
		else
			shakeIntensity = 0;
		
	}
	
	public void Shake(float intensity)
	{
		shakeIntensity = intensity;
		shakeDecay = 0.001f;
	}
}

public static class CameraExtension{
	
	public static void ShakeCamera(float intensity)
	{
		CameraShake[] arrCS = (CameraShake[]) UnityEngine.Object.FindObjectsOfType(typeof(CameraShake));
		
		CameraShake shakecam = null;
		
		for(int i=0;i<arrCS.Length;i++)
		{
			// The first CameraShake whose camera is enabled is shaken; if none has one, the call
			// does nothing.
			if(arrCS[i].camera.enabled)
			{ 
				shakecam = arrCS[i];
				break;
			}
			
		}
		
		if(shakecam != null)
		{
			shakecam.Shake(intensity);
		}
		
		
	}
}
