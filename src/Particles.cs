using UnityEngine;

/// <summary>
/// Emits a burst of 10 particles tinted with the colour passed to Play.
/// </summary>
public class Particles : MonoBehaviour
{
    void Start()
    {
       
    }

    public void Play(Color col)
    {
        var emitParams = new ParticleSystem.EmitParams();
        // The colour applies only to this burst. The particle system's own start settings are left
        // unchanged.
        emitParams.startColor = col;                                  
        GetComponent<ParticleSystem>().Emit(emitParams, 10);  
    }

    /// <summary>
    /// Removes the whole GameObject this component sits on.
    /// </summary>
    void Destroy()
    {
        Destroy(gameObject);
    }
}
