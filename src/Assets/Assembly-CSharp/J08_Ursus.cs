using UnityEngine;

// Conversación J08_Ursus: J08 la marca cuando se le da la información de que Ursus sangra
public class J08_Ursus : MonoBehaviour {

	public bool UsingInfoUrsusBleeds = false;
}
