/*
 * Diagnostics run from the component's context menu, scanning the active MeshRenderers and
 * SkinnedMeshRenderers found in loaded scenes. Objects of interest are tagged by adding this
 * component to them, so they can then be found by searching for it.
 */
using UnityEngine;

public class PrintShadersOnScene : MonoBehaviour {

	[ContextMenu ("Find Standard Shaders")]
	void FindShaders () {

		MeshRenderer[] rens = FindObjectsOfType<MeshRenderer>();
		SkinnedMeshRenderer[] srens = FindObjectsOfType<SkinnedMeshRenderer>();
		foreach (MeshRenderer r in rens) {
			foreach (Material m in r.sharedMaterials) {
				// Tags and logs objects that use the built-in "Standard" shader; the GetComponent
				// check stops an object with several Standard materials from being tagged or
				// logged twice.
				if (m != null && m.shader.name == "Standard" && r.gameObject.GetComponent<PrintShadersOnScene>() == null) {
					r.gameObject.AddComponent<PrintShadersOnScene>();
					print (r.gameObject.name);
				}
			}
		}


		foreach (SkinnedMeshRenderer r in srens) {
			foreach (Material m in r.sharedMaterials) {
				if (m != null && m.shader.name == "Standard" && r.gameObject.GetComponent<PrintShadersOnScene>() == null) {
					r.gameObject.AddComponent<PrintShadersOnScene>();	
					print (r.gameObject.name);
				}
			}
		}
	}

	[ContextMenu ("Print Shaders")]
	void PrintShaders () {
		MeshRenderer[] rens = FindObjectsOfType<MeshRenderer>();
		SkinnedMeshRenderer[] srens = FindObjectsOfType<SkinnedMeshRenderer>();
		foreach (MeshRenderer r in rens) {
			foreach (Material m in r.sharedMaterials) {
				// This check has no duplicate guard, so an object with two empty material slots
				// gets two components; every non-null shader name is logged, repeats included.
				if(m == null || m.shader==null){
					r.gameObject.AddComponent<PrintShadersOnScene>();	
					print ("Find Null objects. Serach PrintShadersOnScene components");
				}
				else print(m.shader.name);
			}
		}


		foreach (SkinnedMeshRenderer r in srens) {
			foreach (Material m in r.sharedMaterials) {
				if(m == null || m.shader==null){
					r.gameObject.AddComponent<PrintShadersOnScene>();	
					print ("Find Null objects. Serach PrintShadersOnScene components");
				}
				else print(m.shader.name);
			}
		}
	}

	[ContextMenu ("Find unical Shaders")]
	void PrintUnicalShaders () {
		MeshRenderer[] rens = FindObjectsOfType<MeshRenderer>();
		SkinnedMeshRenderer[] srens = FindObjectsOfType<SkinnedMeshRenderer>();

		// Keeps distinct materials by reference; Contains is a linear scan, so the cost grows
		// quadratically with the number of materials.
		System.Collections.Generic.List<Material> materials = new System.Collections.Generic.List<Material>();

		foreach (MeshRenderer r in rens) {
			foreach (Material m in r.sharedMaterials) {
				if(m && !materials.Contains(m)){
					materials.Add(m);
				}

				if(m == null || m.shader==null){
					r.gameObject.AddComponent<PrintShadersOnScene>();	
					print ("Find Null objects. Serach PrintShadersOnScene components");
				}
				else print(m.shader.name);
			}
		}


		foreach (SkinnedMeshRenderer r in srens) {
			foreach (Material m in r.sharedMaterials) {
				if(m && !materials.Contains(m)){
					materials.Add(m);
				}

				if(m == null || m.shader==null){
					r.gameObject.AddComponent<PrintShadersOnScene>();	
					print ("Find Null objects. Serach PrintShadersOnScene components");
				}
				else print(m.shader.name);
			}
		}

		// Logs the count of distinct non-null materials: two renderers sharing one material plus a
		// third with another gives 2.
		print (materials.Count);
	}
}
