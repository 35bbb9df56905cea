/*
 * Mirrors sixteen AudioSource settings as public fields. CopyComponentValuesIntoProxy reads them
 * from a live component, PasteProxyValuesIntoComponent writes the same fields back in the same
 * order, and Equals compares every field. The clip and playback state are not captured, only
 * configuration.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioSourceProxy : ComponentProxy
{
    /// <summary>
    /// Field names match the AudioSource properties they mirror one to one, which keeps copy, paste
    /// and Equals easy to check against each other.
    /// </summary>
    public bool mute;
    public bool bypassEffects;
    public bool bypassListenerEffects;
    public bool bypassReverbZones;
    public bool playOnAwake;
    public bool loop;
    public int priority;
    public float volume;
    public float pitch;
    public float spatialBlend;
    public float reverbZoneMix;
    public float dopplerLevel;
    public AudioRolloffMode rolloffMode;
    public float minDistance;
    public float maxDistance;
    public float spread;

    public AudioSourceProxy()
    {

    }

    /// <summary>
    /// The hard cast means a non-AudioSource argument throws InvalidCastException before any field
    /// is changed.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        AudioSource a = (AudioSource)c;
        mute = a.mute;
        bypassEffects = a.bypassEffects;
        bypassListenerEffects = a.bypassListenerEffects;
        bypassReverbZones = a.bypassReverbZones;
        playOnAwake = a.playOnAwake;
        loop = a.loop;
        priority = a.priority;
        volume = a.volume;
        pitch = a.pitch;
        spatialBlend = a.spatialBlend;
        reverbZoneMix = a.reverbZoneMix;
        dopplerLevel = a.dopplerLevel;
        rolloffMode = a.rolloffMode;
        minDistance = a.minDistance;
        maxDistance = a.maxDistance;
        spread = a.spread;

        return a;
    }

    /// <summary>
    /// Values are pasted exactly as captured; the proxy does not check ranges or that minDistance
    /// stays below maxDistance.
    /// </summary>
    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        AudioSource a = (AudioSource)c;
        a.mute = mute;
        a.bypassEffects = bypassEffects;
        a.bypassListenerEffects = bypassListenerEffects;
        a.bypassReverbZones = bypassReverbZones;
        a.playOnAwake = playOnAwake;
        a.loop = loop;
        a.priority = priority;
        a.volume = volume;
        a.pitch = pitch;
        a.spatialBlend = spatialBlend;
        a.reverbZoneMix = reverbZoneMix;
        a.dopplerLevel = dopplerLevel;
        a.rolloffMode = rolloffMode;
        a.minDistance = minDistance;
        a.maxDistance = maxDistance;
        a.spread = spread;

        return a;
    }

    /// <summary>
    /// Float fields use exact Equals, so a volume of 0.5 and one of 0.50001 count as different.
    /// float.Equals also treats NaN as equal to NaN, unlike ==, and the chain stops at the first
    /// mismatch.
    /// </summary>
    public bool Equals(AudioSourceProxy other)
    {
        if (other == null) return false;
        return mute.Equals(other.mute) && bypassEffects.Equals(other.bypassEffects) && 
            bypassListenerEffects.Equals(other.bypassListenerEffects) && bypassReverbZones.Equals(other.bypassReverbZones) && 
            playOnAwake.Equals(other.playOnAwake) && loop.Equals(other.loop) && 
            priority.Equals(other.priority) && volume.Equals(other.volume) && 
            pitch.Equals(other.pitch) && spatialBlend.Equals(other.spatialBlend) && 
			reverbZoneMix.Equals(other.reverbZoneMix) && dopplerLevel.Equals(other.dopplerLevel) && 
			rolloffMode.Equals(other.rolloffMode) && minDistance.Equals(other.minDistance) && 
			maxDistance.Equals(other.maxDistance) && spread.Equals(other.spread);
	}
    /// <summary>
    /// Any object that is not an AudioSourceProxy, including null, becomes null through as and so
    /// compares unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        return this.Equals(obj as AudioSourceProxy);
    }
}
