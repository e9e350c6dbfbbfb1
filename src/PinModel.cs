using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// A pin's state, found through its Pin_go game object.
    /// </summary>
    public class PinModel
    {
        public GameObject Pin_go { get; set; }

        public Rigidbody2D Pin_rb { get; set; }

        public CircleCollider2D PinHead_col { get; set; }

        public bool IsMovingForward { get; set; }

        public bool IsTouched { get; set; }
    }
}
