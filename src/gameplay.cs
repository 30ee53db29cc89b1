/*
 * Scores and shoves the tagged street props that this object collides with. A prop counts on its
 * first hit, detected by its Rigidbody drag still being 0. The drag is then set to 1 as a scored
 * marker, the matching flag on the scene's PopUpWindow is raised so that class can score and count
 * the hit, and a particle effect and sound play. Later contact with a marked prop only pushes it
 * along this object's forward direction. A prop therefore needs a Rigidbody whose drag starts at 0
 * to be scored.
 */
using UnityEngine;

public class gameplay : MonoBehaviour {


	PopUpWindow popUpWindow;
	PlayerController playerController;
	public Transform object1;
	public GameObject HydrantParticle;
	public AudioClip HydrantSound;
	public GameObject StreetLightParticle;
	public AudioClip StreetLightSound;
	public GameObject TrashbinParticle;
	public AudioClip TrashBinSound;
	public GameObject UmbrellaParticle;
	public GameObject FenceParticle;
	public AudioClip FenceSound;
	public GameObject GasParticle;
	public AudioClip GasSound;
	public GameObject BenchParticle;
	public GameObject MailBoxParticle;
	public GameObject SignboardParticle;
	public GameObject WallParticle;
	public AudioClip CarSound;
	private AudioSource audio;
	/// <summary>
	/// Force given to an already scored prop along transform.forward, using the default
	/// ForceMode.Force.
	/// </summary>
	private int speed = 250;

	void Start () 
	{
		// Looked up once. The scene needs a PopUpWindow, since FindObjectOfType returns null
		// otherwise and every first-hit branch writes to it.
		popUpWindow = FindObjectOfType (typeof(PopUpWindow)) as PopUpWindow;
		playerController = FindObjectOfType (typeof(PlayerController)) as PlayerController;

		audio = GetComponent<AudioSource>();

	}

	void Update () 
	{

	}
	/// <summary>
	/// A collider has a single tag, so at most one branch below runs for each contact.
	/// </summary>
	void OnCollisionEnter(Collision col) 
	{
		if(col.gameObject.tag == "Hydrant")
		{
			// drag 0 means not yet scored. Setting it to 1 sends every later hit to the else
			// branch, so a prop is counted once per scene load.
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.hydrantTrig = true;
				Instantiate (HydrantParticle, col.transform.position, col.transform.rotation);
				AudioSource.PlayClipAtPoint(HydrantSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}

		if(col.gameObject.tag == "Streetlight")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.StreetLightTrig = true;
				Instantiate (StreetLightParticle, col.transform.position, col.transform.rotation);
				AudioSource.PlayClipAtPoint(StreetLightSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}

		if(col.gameObject.tag == "Trash")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.trashTrig = true;
				// Trash, Umbrella, Fences and MailBox spawn their particle at object1, not at the
				// prop.
				Instantiate (TrashbinParticle, object1.transform.position, object1.transform.rotation);
				AudioSource.PlayClipAtPoint(TrashBinSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}

		if(col.gameObject.tag == "Umbrella")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.Umbrellatrig = true;
				Instantiate (UmbrellaParticle, object1.transform.position, object1.transform.rotation);
				// Umbrella, MailBox and signboard reuse TrashBinSound; benches and walls reuse
				// FenceSound.
				AudioSource.PlayClipAtPoint(TrashBinSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}

		if(col.gameObject.tag == "Fences")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.FencesTrig = true;
				// Turning off isKinematic lets the prop react to physics, including the pushes
				// from later hits; walls and cars do the same.
				col.gameObject.rigidbody.isKinematic = false;
				Instantiate (FenceParticle, object1.transform.position, object1.transform.rotation);
				AudioSource.PlayClipAtPoint(FenceSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "GasBottle")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.gastrig = true;
				Instantiate (GasParticle, col.transform.position, col.transform.rotation);
				AudioSource.PlayClipAtPoint(GasSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "benches")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.benchesTrig = true;
				Instantiate (BenchParticle, col.transform.position, col.transform.rotation);
				AudioSource.PlayClipAtPoint(FenceSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "MailBox")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.MailTrig = true;
				Instantiate (MailBoxParticle, object1.transform.position, object1.transform.rotation);
				AudioSource.PlayClipAtPoint(TrashBinSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "signboard")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.signboardtrig = true;
				Instantiate (SignboardParticle, col.transform.position, col.transform.rotation);
				AudioSource.PlayClipAtPoint(TrashBinSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "walls")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.walltrig = true;
				col.gameObject.rigidbody.isKinematic = false;
				Instantiate (WallParticle, col.transform.position, col.transform.rotation);
				AudioSource.PlayClipAtPoint(FenceSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "Car")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				// Car, Animal and Civilian spawn no particle, and all three play CarSound.
				popUpWindow.CarTrig = true;
				col.gameObject.rigidbody.isKinematic = false;
				AudioSource.PlayClipAtPoint(CarSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "Animal")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				popUpWindow.animaltrig = true;
				AudioSource.PlayClipAtPoint(CarSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}
		if(col.gameObject.tag == "Civilian")
		{
			if (col.gameObject.rigidbody.drag == 0)
			{
				col.gameObject.rigidbody.drag = 1;
				// Civilian hits raise dead, which PopUpWindow counts in deadcount for mission R8.
				popUpWindow.dead = true;
				AudioSource.PlayClipAtPoint(CarSound, transform.position);
			} 
			else
			{
				col.rigidbody.AddForce (transform.forward * speed);
			}
		}

	}
}
