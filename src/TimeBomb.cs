using UnityEngine;

/// <summary>
/// Calls OnTime once after its time has run out, then removes itself.
/// </summary>
public class TimeBomb : MonoBehaviour
{
    public VoidDelegateVoid OnTime = null;
    float mTime = 0f;

    public static TimeBomb Create(GameObject owner, float seconds)
    {
        TimeBomb bomb = owner.AddComponent<TimeBomb>();
        bomb.mTime = seconds;
        return bomb;
    }

    void Update()
    {
        mTime -= Time.deltaTime;
        if (mTime > 0f)
            return;
        DestroyImmediate(this);
        if (OnTime != null)
            OnTime();
    }
}
