/*
 * Pops once when a collider tagged Player or Enemy enters the trigger: it plays a random pop clip
 * in 3D, shrinks the tile, removes its box colliders and fades the mesh color toward the destroyed
 * material over five seconds. A player has its currentPluriballImpulseTime reset to
 * pluriballImpulseTime, and an enemy is slowed.
 */
using System.Collections;
using AI;
using PlayerAssembly;
using UnityEngine;
using UnityEngine.Audio;

namespace SharedInLevels
{
    public class BubbleWrapTile : MonoBehaviour
    {
        [Header("Audio")]
        public AudioMixerGroup audioMixerGroup;
        [Range(0f, 1f)] public float bubbleWrapPopVolume = 1.0f;
        public AudioClip[] bubbleWrapPop;

        private MeshRenderer meshRenderer;

        [SerializeField] private Material tileDestroyedMaterial;

        private Player player;

        private void Awake()
        {
            meshRenderer = GetComponentInChildren<MeshRenderer>();
        }

        public void DeinitializeTile()
        {
            transform.localScale *= 0.9f;

            StartCoroutine(DissolveTile(5f));

            // Removing the box colliders on this object stops later entries from popping the tile
            // again.
            foreach (var col in GetComponents<BoxCollider>())
            {
                Destroy(col);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy"))
            {
                AudioManager.instance.PlaySoundClip3D(
                    bubbleWrapPop[Random.Range(0, bubbleWrapPop.Length)],
                    transform,
                    audioMixerGroup,
                    bubbleWrapPopVolume,
                    1f,
                    5f);

                DeinitializeTile();

                if (other.gameObject.CompareTag("Player"))
                {
                    player = other.gameObject.GetComponent<Player>();
                    player.currentPluriballImpulseTime = player.pluriballImpulseTime;
                }
                else if (other.gameObject.CompareTag("Enemy"))
                {
                    other.gameObject.GetComponent<EnemyAI>().Slow();
                }
            }
        }

        private IEnumerator DissolveTile(float time)
        {
            float currentTime = 0;
            while (currentTime < time)
            {
                currentTime += Time.deltaTime;

                float t = currentTime / time;
                // Each frame lerps from the current color, not the starting one, so the fade eases
                // out; once t reaches 1 the color equals the target.
                Color color = Color.Lerp(meshRenderer.material.color, tileDestroyedMaterial.color, t);

                meshRenderer.material.color = color;

                yield return null;
            }

            // Destroys only this component, so the faded mesh stays in the scene.
            Destroy(this);
        }
    }
}
