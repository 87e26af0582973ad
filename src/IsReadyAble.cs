/*
 * Abstract base that lets callers ask a component whether it is ready and whether it could be
 * shown.
 */
using UnityEngine;

public abstract class IsReadyAble : MonoBehaviour
{
    public abstract bool IsReady();
    public abstract bool CouldBeShow();
}
