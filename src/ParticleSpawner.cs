using UnityEngine;

/// <summary>
/// Emits into a particle system that simulates in local space; the system goes under the ground a
/// particle is put on, so the particles ride along with moving ground.
/// </summary>
public class ParticleSpawner : System.IDisposable {

	ParticleSystem				system;

	public ParticleSpawner(ParticleSystem particleSystem) {
		system						= particleSystem;
	}

	public void Emit(int count, float lifeTime, Vector3 position, Transform parent) {
		Transform systemTransform	= system.transform;
		if (systemTransform.parent != parent) {
			systemTransform.parent	= parent;
		}
		ParticleSystem.EmitParams emitParams	= new ParticleSystem.EmitParams();
		// to the system's local space
		Vector3 offset				= position - systemTransform.position;
		Vector3 scale				= systemTransform.lossyScale;
		emitParams.position			= new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
		emitParams.startLifetime	= lifeTime;
		system.Emit(emitParams, count);
	}

	public void Dispose() {
		if (system) {
			Object.Destroy(system.gameObject);
		}
		system						= null;
	}
}
