using UnityEngine;

/// <summary>
/// Turns the player with horizontal input and raises or lowers the aim target with vertical input,
/// once a frame.
/// </summary>
public class MouseRotate : MonoBehaviour {
	Animator anim;
	public float YRotation;
	public Transform AimTarget;
	public Transform CamposAngles;
	public Transform Aim;
	float mouseSensitivity = 0.3f;
	float rotationSpeed;
	public Transform LookPos;
    public Camera Cam;
	public float TranslateY;
	public float viewRange=4.0f;
	public float viewAnge1=-4.0f;
	public float rotateX;
	
	public float CamposRotate;
	// Use this for initialization
	void Start ()
	{
		anim=GetComponent<Animator>();
		AimTarget=GameObject.Find("AimTarget").transform;
		LookPos=GameObject.Find("Look").transform;		
		rotationSpeed=2.5f;
	}
	
	// Called once per frame, so each frame's mouse movement counts once; nothing turns while time
	// is frozen, as under the overlays.
	void Update ()
	{
		if(Time.timeScale==0) return;
			 //Player Rotate
		float h=CFInput.GetAxis("Mouse X")*2;
		transform.Rotate(0,h,0);
				
			// Slerp with rotationSpeed*deltaTime eases the camera pivot toward Aim instead of
			// snapping; 2.5 at a 0.02 s frame moves 5% of the way each frame.
			CamposAngles.rotation=Quaternion.Slerp(CamposAngles.rotation,  Quaternion.LookRotation(-CamposAngles.position+Aim.position), rotationSpeed* Time.deltaTime);	
				
			// Move the Aim Target
			TranslateY=CFInput.GetAxis("Mouse Y")*mouseSensitivity;
			AimTarget.Translate(0,TranslateY,0);
			
			//Looking Rotation to Aim Transform
		   LookPos.rotation=Quaternion.Slerp(LookPos.rotation,  Quaternion.LookRotation(-LookPos.position+Aim.position), rotationSpeed* Time.deltaTime);
		
			//Limitting Y axis of AimTarget position
			AimTarget.transform.position=new Vector3(AimTarget.transform.position.x,
			Mathf.Clamp(AimTarget.transform.position.y,-5,5),AimTarget.transform.position.z);
			
					
			//Clampping rotation Between  
			TranslateY=Mathf.Clamp(TranslateY,-40,40);
	}
	
	
	
	
	
}
