/*
 * Pushes this rigidbody by briefly joining it with a spring joint to a kinematic anchor placed
 * along a ray. disparar casts up to 100 units against the static and "Techo" layers, creates the
 * anchor only once, places it, connects the body and lets go 0.1 seconds later through
 * desenganchar.
 */
using UnityEngine;

public class DispararRigidbody : MonoBehaviour
{
    SpringJoint joint;
    Rigidbody body;

    private void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    public void disparar(Vector3 origen, Vector3 direccion, float fuerza, Vector3 posicion_hueso)
    {
        RaycastHit h;

        // With no hit, nothing moves.
        if (!Physics.Raycast(origen, direccion, out h, 100, LayerMask.GetMask(Layers.ESTATICO, "Techo")))
        {
            return;
        }

        if (!joint)
        {
            var go = new GameObject("Rigidbody Arrastrador");
            var body = go.AddComponent<Rigidbody>();
            joint = go.AddComponent<SpringJoint>();
            joint.autoConfigureConnectedAnchor = false;
            body.isKinematic = true;
            body.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        }

        Ray ray = new Ray(origen, direccion);

        float dis_jug = Vector3.Distance(origen, posicion_hueso);
        float dis_enc = Vector3.Distance(origen, h.point);
        float dis_obj = Vector3.Distance(posicion_hueso, h.point);

        // If the bone distance plus fuerza exceeds the hit distance, the anchor goes to bone
        // distance plus bone-to-hit distance; otherwise to bone distance plus fuerza. E.g. bone 2,
        // hit 10, fuerza 1: 3 < 10, so the anchor is 3 units along the ray.
        float total_dist = dis_jug + fuerza > dis_enc ? dis_jug + dis_obj : dis_jug + fuerza;
        Vector3 punto = ray.GetPoint(total_dist);

        joint.transform.position = punto;

       

        joint.connectedBody = body;

        // Invoke finds desenganchar by name; the short link only gives a brief pull toward the
        // anchor.
        Invoke("desenganchar", 0.1f);
    }

    void desenganchar()
    {
        joint.connectedBody = null;
    }
}
