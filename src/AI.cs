/*
 * Empty MonoBehaviour base class that CarAI and PoliceCarAI derive from.
 */
using UnityEngine;

public class AI : MonoBehaviour {
    
}
