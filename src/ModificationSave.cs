/*
 * Saves the colours of the first ModificationApplier found by calling its SaveColors.
 */
using UnityEngine;

public class ModificationSave : MonoBehaviour {

	void OnClick () {

        ModificationApplier applier = FindObjectOfType<ModificationApplier>();
        applier.SaveColors();
    }
	
}
