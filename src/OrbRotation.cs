/*
 * Spins an orb one full turn about its z axis through its TweenRotation. OrbRotate looks up the
 * tween on each call and restarts it from zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MEC;

public class OrbRotation : MonoBehaviour {
    private TweenRotation rotation;

    void Start() {
    }

    public void OrbRotate(bool isLeft) {
        rotation = GetComponent<TweenRotation>();
        DoRotate(isLeft);
    }

    private void DoRotate(bool isLeft) {
        rotation.ResetToBeginning();
        rotation.from = Vector3.zero;
        // isLeft turns to +360°, otherwise to -360°, played once over 1.3 s.
        float num = isLeft ? 360f : -360f;
        rotation.to = new Vector3(0f, 0f, num);
        rotation.duration = 1.3f;
        rotation.delay = 0f;
        rotation.style = UITweener.Style.Once;
        rotation.enabled = true;
    }

    /// <summary>
    /// Stops the spin, waits 0.2 s, then restarts it in the given direction.
    /// </summary>
    private IEnumerator<float> DirectionCheck(bool isLeft) {
        rotation.enabled = false;
        float prevX = transform.localPosition.x;
        yield return Timing.WaitForSeconds(0.2f);
        DoRotate(isLeft);
    }
}
