using UnityEngine;

/// <summary>
/// The base of all that is on screen: position, depth (z, lower is nearer), scale, visibility,
/// and the changes that run over time: fades, moves, scaling and a delayed destroy.
/// </summary>
public class ChangeListener : MonoBehaviour
{
    /// <summary>
    /// The listener's own switch: while it is off, UpdateChanger changes nothing.
    /// </summary>
    public bool Enabled = true;
    public bool Visible = true;

    float mAlpha = 1f;
    float mAlphaTo = 1f;
    float mAlphaSpeed = 0f;
    Vector3 mMoveFrom;
    Vector3 mMoveTo;
    float mMoveTime = 0f;
    float mMoveElapsed = 0f;
    Vector3 mScaleFrom;
    Vector3 mScaleTo;
    float mScaleTime = 0f;
    float mScaleElapsed = 0f;
    int mChangedFrame = -1;

    public Vector3 Position
    {
        get { return transform.localPosition; }
        set { transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z); }
    }

    public float Depth
    {
        get { return transform.localPosition.z; }
        set
        {
            Vector3 position = transform.localPosition;
            position.z = value;
            transform.localPosition = position;
        }
    }

    public Vector3 Scale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    /// <summary>
    /// The alpha it is drawn with: its own fade times its parents', 0 when it or one of them is
    /// not Visible.
    /// </summary>
    public float DrawAlpha
    {
        get
        {
            float alpha = 1f;
            for (Transform t = transform; t != null; t = t.parent)
            {
                ChangeListener listener = t.GetComponent<ChangeListener>();
                if (listener == null)
                    continue;
                if (!listener.Visible)
                    return 0f;
                alpha *= listener.mAlpha;
            }
            return alpha;
        }
    }

    public void Show(float seconds)
    {
        Visible = true;
        mAlpha = seconds > 0f ? 0f : 1f;
        Fade(1f, seconds);
    }

    public void Hide(float seconds)
    {
        Fade(0f, seconds);
    }

    void Fade(float to, float seconds)
    {
        mAlphaTo = to;
        mAlphaSpeed = seconds > 0f ? Mathf.Abs(to - mAlpha) / seconds : 0f;
        if (seconds <= 0f)
        {
            mAlpha = to;
            Visible = to > 0f;
        }
    }

    public void ChangePosition(Vector3 to, float seconds)
    {
        mMoveFrom = Position;
        mMoveTo = to;
        mMoveTime = seconds;
        mMoveElapsed = 0f;
        if (seconds <= 0f)
            Position = to;
    }

    public void ChangeScale(Vector3 from, Vector3 to, float seconds, ChangeType type)
    {
        mScaleFrom = from;
        mScaleTo = to;
        mScaleTime = seconds;
        mScaleElapsed = 0f;
        Scale = seconds > 0f ? from : to;
    }

    /// <summary>
    /// Runs this frame's part of the pending changes, once a frame; false, changing nothing, while
    /// Enabled is off.
    /// </summary>
    public bool UpdateChanger()
    {
        if (!Enabled)
            return false;
        if (mChangedFrame == Time.frameCount)
            return true;
        mChangedFrame = Time.frameCount;

        if (mAlpha != mAlphaTo)
        {
            mAlpha = Mathf.MoveTowards(mAlpha, mAlphaTo, mAlphaSpeed * Time.deltaTime);
            if (mAlpha <= 0f)
                Visible = false;
        }
        if (mMoveTime > 0f)
        {
            mMoveElapsed += Time.deltaTime;
            Position = Vector3.Lerp(mMoveFrom, mMoveTo, mMoveElapsed / mMoveTime);
            if (mMoveElapsed >= mMoveTime)
                mMoveTime = 0f;
        }
        if (mScaleTime > 0f)
        {
            mScaleElapsed += Time.deltaTime;
            Scale = Vector3.Lerp(mScaleFrom, mScaleTo, mScaleElapsed / mScaleTime);
            if (mScaleElapsed >= mScaleTime)
                mScaleTime = 0f;
        }
        return true;
    }

    /// <summary>
    /// The changes also run for listeners whose own Update never calls UpdateChanger.
    /// </summary>
    void LateUpdate()
    {
        UpdateChanger();
    }

    /// <summary>
    /// Fades out and destroys the object after seconds.
    /// </summary>
    public virtual void Destroy(float seconds)
    {
        Hide(seconds);
        UnityEngine.Object.Destroy(gameObject, seconds);
    }

    public virtual void DestroyImmediate()
    {
        UnityEngine.Object.DestroyImmediate(gameObject);
    }
}
