/*
 * Spawns one copy of a particle prefab and drives it from the first press. Emission starts where a
 * press begins, the copy follows the press while it is held, and emission stops when no press
 * remains. If the press's current sample has a Hit, dragBroken keeps the effect off until all
 * presses are released.
 */
using solnerex.core.input;
using UnityEngine;

public class PressBasedParticles : MonoBehaviour
{
    public GameObject prefab;

    InputManager input;
    GameObject instance;
    ParticleSystem[] emitters = new ParticleSystem[0];
    public float zPoint = 47.5f;

    bool dragBroken = false;

    void Start()
    {
        input = InputManager.Find();
        instance = Instantiate(prefab);
        emitters = instance.GetComponentsInChildren<ParticleSystem>();
        SetEmitters(false);
    }

    void Update()
    {
        if (input.Presses.Count > 0 && !dragBroken)
        {
            var test = input.Presses[0].Current;
            if (test.Hit != null)
            {
                dragBroken = true;
            }
            else
            {
                // Matching timestamps mean the current sample is the press-down sample, so
                // emission is switched on at that point instead of the copy being moved.
                if (input.Presses[0].Current.UnscaledTime == input.Presses[0].Down.UnscaledTime)
                    SetEmitters(true);
                else
                    instance.transform.position = MouseCursorWorldPosition();
            }
        }
        else if (input.Presses.Count == 0 && dragBroken)
        {
            dragBroken = false;
        }
        else
            SetEmitters(false);

    }

    private Vector3 MouseCursorWorldPosition()
    {
        Vector3 mCursor = input.Presses[0].Current.Position;

        // ScreenToWorldPoint reads z as the distance in front of the camera, so the effect sits
        // zPoint units away from it.
        mCursor.z = zPoint;

        Vector3 mPos = Camera.main.ScreenToWorldPoint(mCursor);

        return mPos;
    }

    private void SetEmitters(bool enable)
    {
        if (enable)
        {
            instance.SetActive(false);
            instance.transform.position = MouseCursorWorldPosition();
        }

        instance.SetActive(true);

        foreach (var emitter in emitters)
            emitter.enableEmission = enable;
    }
}
