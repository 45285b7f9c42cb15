/*
 * An object that drops when the player enters its trigger. It becomes a gravity body on the
 * Fantasma layer. On its first collision after falling, it raises noise of 40 at its position and
 * plays a random fall clip at 0.75 volume.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Inestable : MonoBehaviour {

	Rigidbody rb;
	bool en_el_aire;
	[HideInInspector]
	public bool caido = false;
	// Use this for initialization
	void Awake () {
	
		rb = GetComponent<Rigidbody>();
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Jugador"))
			caer();
			
	}

	void OnCollisionEnter(Collision coll)
	{
		// en_el_aire is cleared on the first impact, so only that landing makes noise and sound;
		// later collisions stay silent.
		if(en_el_aire)
		{
            MrMeatBehaviour.instance.AddNoise(transform.position, 40f, "");
            en_el_aire = false;

			AudioSource.PlayClipAtPoint(Sonidos.sonidos.caida_objeto[Random.Range(0, Sonidos.sonidos.caida_objeto.Length)], transform.position, 0.75f);
		}
	}

	void caer()
	{
		rb.isKinematic = false;
		rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		rb.useGravity = true;
		en_el_aire = true;

		gameObject.layer = LayerMask.NameToLayer("Fantasma");
		caido = true;
	}
}
