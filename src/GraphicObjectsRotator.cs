/*
 * Swings a set of objects back and forth about z. Awake saves each object's starting angles, and a
 * coroutine subtracts maxDegrees times a curve value from them every frame, either looping or for
 * one period. Disabling the object and Reset both restore the saved angles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GraphicObjectsRotator : MonoBehaviour
{
    [SerializeField]
    private float rotationTime = 0.5f;

    [SerializeField]
    private bool autoTurnOn;

    [SerializeField]
    private bool repeat;

    [SerializeField]
    private float maxDegrees = 45;

    [SerializeField]
    private AnimationCurve rotatingCurve;
    
    [SerializeField]
    private GameObject[] objectsToRotate;

    Vector3 maxRotation
    {
        get
        {
            return new Vector3(0, 0, maxDegrees);
        }
    }

    float time;

    /// <summary>
    /// This list is in the same order as objectsToRotate, and Reset and Rotate index both lists
    /// together.
    /// </summary>
    List<Vector3> originalRotation;

    Coroutine rotationCoroutine;

	private void Awake()
    {
        originalRotation = new List<Vector3>();
        foreach (GameObject item in objectsToRotate)
        {
            originalRotation.Add(item.transform.localRotation.eulerAngles);
        }
    }

    private void OnEnable()
    {
        if (autoTurnOn)
            StartRotation();
    }

    private void OnDisable()
    {
        StopRotation();
        Reset();
    }

    public void Reset()
    {
        for (int i = 0; i < objectsToRotate.Length; i++)
        {
            objectsToRotate[i].transform.localRotation = Quaternion.Euler(originalRotation[i]);
        }
    }

    public void StartRotation()
    {
        rotationCoroutine = StartCoroutine(Rotate());
    }

    public void StopRotation()
    {
        if (rotationCoroutine != null)
            StopCoroutine(rotationCoroutine);
    }

    IEnumerator Rotate()
    {
        time = 0;
        while(true)
        {
            time += Time.deltaTime;

            // Phase is the fraction of the current period: with a rotationTime of 0.5 and a time
            // of 0.6 it is 0.2, so the offset is curve(0.2) times 45 degrees by default.
            float phase = Mathf.Repeat(time, rotationTime);
            phase /= rotationTime;
            float blend = rotatingCurve.Evaluate(phase);

            Vector3 toRotate = maxRotation * blend;
            for (int i = 0; i < objectsToRotate.Length; i++)
            {
                Quaternion newRotation = Quaternion.Euler(originalRotation[i] - toRotate);
                objectsToRotate[i].transform.localRotation =  newRotation;
            }

            yield return null;

            // The check comes after the yield, so a one-shot run still draws one frame past
            // rotationTime and then keeps that pose.
            if (!repeat && time > rotationTime)
                break;
        }
        
    }
}
