using Assets.Scripts;
using UnityEngine;

public class PinMovmentScript : MonoBehaviour
{
    [SerializeField]
    private float speed = 20;

    /// <summary>
    /// The pin is looked up in GameManager's list on every use. A pin missing from the list gives
    /// null and throws.
    /// </summary>
    private PinModel PinModel => GameManager.instance.PinsList.Find(pin => pin.Pin_go == gameObject);

    public void FirePin()
    {
        PinModel.IsMovingForward = true;
        PinModel.Pin_rb.velocity = new Vector2(0, speed);
    }

    public void DropPin()
    {
        PinModel.IsMovingForward = false;
        PinModel.Pin_rb.velocity = new Vector2(0, -speed);
    }

    // Only the flying pin reacts: it sticks in the circle, and stops on anything else, a pin's head.
    private void OnTriggerEnter2D(Collider2D target)
    {
        // Dropped and stuck pins ignore contacts.
        if (!PinModel.IsMovingForward)
        {
            return;
        }

        if (target.GetComponent<CircleScript>() != null)
        {
            // As a child of the circle, the pin turns with it.
            transform.SetParent(target.transform);
            GameManager.instance.OnTargetHit(PinModel);
        }
        else
        {
            PinModel.IsMovingForward = false;
            PinModel.Pin_rb.velocity = Vector2.zero;
            GameManager.instance.OnPinHeadHit(PinModel);
        }
    }
}
