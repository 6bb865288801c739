/*
 * Ticking execute, in edit or play mode, enables the MeshRenderers on this object and its active
 * children, then unticks itself.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public class EnableChildrenMeshRenderers:MonoBehaviour
{
	public bool execute;

	void Update()
	{
		if( this.execute )
		{
			this.execute = false;
			Execute();
		}
	}
 
	void Execute()
	{
		foreach( MeshRenderer mr in GetComponentsInChildren<MeshRenderer>() )
		{
			mr.enabled = true;
		}
	}
}
