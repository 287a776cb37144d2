/*
 * While this collider keeps touching other colliders, it paints its brush onto any InkCanvas it
 * touches, at each contact point. A counter advanced every physics step limits painting to once
 * every `wait` steps. At start the renderer is tinted with the brush colour.
 */
using UnityEngine;

namespace Es.InkPainter.Sample
{
    [RequireComponent(typeof(Collider))]
    [RequireComponent(typeof(MeshRenderer))]
    public class CollisionPainter : MonoBehaviour
    {
        [SerializeField]
        Brush brush;

        private int waitCount;

        [SerializeField]
        int wait = 3;

        public void Awake()
        {
            GetComponent<MeshRenderer>().material.color = brush.Color;
        }

        public void FixedUpdate()
        {
            waitCount++;
        }

        public void OnCollisionStay(Collision collision)
        {
            // With the default wait of 3, painting happens on the first stay callback after three
            // FixedUpdate steps. The counter is shared by all collisions on this object.
            if(waitCount < wait)
                return;
            
            waitCount = 0;

            foreach(var contact in collision.contacts)
            {
                var inkCanvas = contact.otherCollider.GetComponent<InkCanvas>();

                if(inkCanvas != null)
                    inkCanvas.Paint(brush, contact.point);
            }
        }
    }
}
