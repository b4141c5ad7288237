using UnityEngine;

namespace PixelCrushers.DialogueSystem {
	/// <summary>
	/// Sample script for an Actor that can die from damage.
	/// On death, this script optionally instantiates a "Dead" version of the prefab.
	/// </summary>
	[AddComponentMenu("Dialogue System/Actor/Die On TakeDamage")]
	public class DieOnTakeDamage : MonoBehaviour {

		public GameObject deadPrefab = null;

		/// <summary>
		/// Any amount of damage, including zero, destroys the actor; the amount is never read.
		/// </summary>
		private void TakeDamage(float damage) {
			if (deadPrefab != null) {
				GameObject deconSpawn = Instantiate(deadPrefab, transform.position, transform.rotation) as GameObject;
				// The dead version takes the same parent, so it stays where the living object sat
				// in the hierarchy.
				if (deconSpawn != null) deconSpawn.transform.parent = transform.parent;
			}
			Destroy(gameObject);
		}

		/// <summary>
		/// Alias so that either method name leads to the same death handling.
		/// </summary>
		private void Damage(float damage) {
			TakeDamage(damage);
		}

	}

}
