/*
 * Runs a tunnel sequence from three trigger zones: OpenUp, Entry and Exit. OpenUp opens the entry
 * gate only if the player is glowing, and closes it otherwise. Entering sets the player glowing
 * and dims the main light. Exiting clears the glow, brightens the light back to its starting
 * intensity and opens the exit gate. Update eases the gates and light every frame from these
 * flags.
 */
using UnityEngine;

public class Tunnel : MonoBehaviour {
	public TunnelTrigger Entry;
	public TunnelTrigger Exit;
	public TunnelTrigger OpenUp;

	public GameObject GateEntry;
	public GameObject GateExit;

	public Light mainLight;
	
	/// <summary>
	/// Starts true, so the entry gate swings open from the first frame until OpenUp says otherwise.
	/// </summary>
	private bool openEntrance = true;
	private bool enterTunnel;
	private bool exitTunnel;
	private Vector3 newRot;
	
	private float defaultLightIntensity;
	
	private Player player;
	
	void Start(){
		// A Player must exist in the scene at Start, or the trigger handlers fail.
		player = (Player)GameObject.FindObjectOfType(typeof(Player));
		
		Entry.Triggered += EnterTunnel;
		Exit.Triggered += ExitTunnel;
		OpenUp.Triggered += OpenUpTunnel;
		
		defaultLightIntensity = mainLight.intensity;
	}
	
	void OpenUpTunnel(){
		if(!player.glow){
			openEntrance = false;
		}else{
			openEntrance = true;
		}
	}
	
	void EnterTunnel(){
		enterTunnel = true;
		// The two flags are always set as opposites, so only one light animation runs after the
		// first trigger.
		exitTunnel = false;
		player.glow = true;
	}
	
	void ExitTunnel(){
		enterTunnel = false;
		exitTunnel = true;
		player.glow = false;
	}
		
	void Update(){
		
		//Animate Gate
		if(!openEntrance){
			// eulerAngles gives z in 0 to 360. The gate eases toward a target 150 degrees further
			// on and stops once z passes 53 (closing) or 105 (opening).
			if(GateEntry.transform.eulerAngles.z > 53){
				newRot = new Vector3(0,0,GateEntry.transform.eulerAngles.z - 150);
				GateEntry.transform.eulerAngles = Vector3.Slerp(GateEntry.transform.eulerAngles, newRot, Time.deltaTime);
			}
		}else{
			if(GateEntry.transform.eulerAngles.z < 105){
				newRot = new Vector3(0,0,GateEntry.transform.eulerAngles.z + 150);
				GateEntry.transform.eulerAngles = Vector3.Slerp(GateEntry.transform.eulerAngles, newRot, Time.deltaTime);
			}
		}
				
		
		//Animate Lights
		if(enterTunnel){
			if(mainLight.intensity > 0){
				// Lerp by deltaTime from i toward i-2 equals i - 2·deltaTime, so the light dims 2
				// units per second. For example, intensity 1 reaches 0 in about 0.5 s.
				mainLight.intensity = Mathf.Lerp(mainLight.intensity, mainLight.intensity - 2, Time.deltaTime);
			}
		}
		
		if(exitTunnel){
			if(mainLight.intensity < defaultLightIntensity){
				// Brightens 5 units per second and stops once it reaches or passes the value saved
				// in Start.
				mainLight.intensity = Mathf.Lerp(mainLight.intensity, mainLight.intensity + 5, Time.deltaTime);
			}
			if(GateExit.transform.localEulerAngles.z < 82){
				newRot = new Vector3(GateExit.transform.localEulerAngles.x, GateExit.transform.localEulerAngles.y, GateExit.transform.localEulerAngles.z + 150);
				GateExit.transform.localEulerAngles = Vector3.Slerp(GateExit.transform.localEulerAngles, newRot, Time.deltaTime);
			}
			
		}		
	}
}
