/*
 * Spins the object about its z axis every frame. Every three seconds it picks a new whole-number
 * speed from 50 to 149 degrees per second, and reverses the direction when that speed is 75 or
 * less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CircleScript : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed = 50;

    private bool canRotate;

    private float angle;

    /// <summary>
    /// Starts itself again after each change, so the speed keeps changing for as long as the
    /// coroutine runs.
    /// </summary>
    private IEnumerator ChangeRotation()
    {

        yield return new WaitForSeconds(3);

        rotationSpeed = Random.Range(50, 150);

        // For example, a roll of 60 becomes -60 and turns the circle the other way, while 100
        // stays positive.
        if (rotationSpeed <= 75)
        {
            rotationSpeed *= -1;
        }

        StartCoroutine(ChangeRotation());
            
    }



    // Use this for initialization
    void Awake()
    {
        canRotate = true;

        StartCoroutine(ChangeRotation());

    }


    // Update is called once per frame
    void Update()
    {
        if (canRotate)
        {
            RotateCircle();
        }
    }

    private void RotateCircle()
    {
        // Example: at a speed of 100 and a 0.02 s frame, the angle grows by 2 degrees on top of
        // the current z angle.
        angle = transform.rotation.eulerAngles.z;

        angle += rotationSpeed * Time.deltaTime;

        transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
    }

}
