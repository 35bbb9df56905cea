using UnityEngine;
using UnityEngine.UI;
/**
 *------------------------------------
 *  Radar Scaling Script
 *  Child - Canvas - Radar
 *------------------------------------
 */
public class RadarScalingScript : MonoBehaviour
{
    public NewRadarScript m_RadarDistance;

    void Start()
    {
        InitaliseRadarScale();
    }

    //   Scale the radar distance of detected enemies in radar.
    //*************important***************
    //Canvas Scaling ->   Reference Resolution -->   X = 414
    //if canvas scaling is changed in the future we need to change this too
    void InitaliseRadarScale()
    {
        float DynamicScaleFactor = (Screen.width / 414.0f);
        m_RadarDistance.Distance = m_RadarDistance.Distance * (int)(DynamicScaleFactor * 10);
        m_RadarDistance.Distance /= 10;
    }
}
