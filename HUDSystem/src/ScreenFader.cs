/*
 * Shows a black screen with a logo at scene start and holds it for waitTime seconds. It then fades
 * both to transparent over fadeDuration and deactivates them. The two public methods switch the
 * pair on or off without changing alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HUDSystem {
    public class ScreenFader : MonoBehaviour
    {
        public Image blackScreen;
        public Image logo;
        public float fadeDuration = 2f;
        public float waitTime = 3f;

        private void Start() {
            // StartScene may have hidden the black screen already, on a load that skips the intro.
            if (blackScreen.gameObject.activeSelf) StartCoroutine(WaitAndFadeOut());
        }

        private IEnumerator WaitAndFadeOut() {
            // Activating both images and forcing full alpha makes the fade start from an opaque
            // screen whatever state it was in.
            blackScreen.gameObject.SetActive(true);
            logo.gameObject.SetActive(true);

            Color blackScreenColor = blackScreen.color;
            Color logoColor = logo.color;

            blackScreenColor.a = 1f;
            logoColor.a = 1f;

            blackScreen.color = blackScreenColor;
            logo.color = logoColor;

            yield return new WaitForSeconds(waitTime);

            float elapsedTime = 0f;

            while (elapsedTime < fadeDuration) {
                elapsedTime += Time.deltaTime;
                // A linear fade: with fadeDuration 2, at 0.5 s in, alpha is 0.75.
                blackScreenColor.a = Mathf.Lerp(1f, 0f, elapsedTime / fadeDuration);
                logoColor.a = Mathf.Lerp(1f, 0f, elapsedTime / fadeDuration);

                blackScreen.color = blackScreenColor;
                logo.color = logoColor;

                yield return null;
            }

            // After the loop, alpha is set to exactly 0 before both images are deactivated.
            blackScreenColor.a = 0f;
            logoColor.a = 0f;
            blackScreen.color = blackScreenColor;
            logo.color = logoColor;

            blackScreen.gameObject.SetActive(false);
            logo.gameObject.SetActive(false);
        }

        public void HideBlackScreen() {
            blackScreen.gameObject.SetActive(false);
            logo.gameObject.SetActive(false);
        }

        /// <summary>
        /// This only changes whether the objects are active; after a completed fade both alphas are
        /// still 0.
        /// </summary>
        public void ShowBlackScreen() {
            blackScreen.gameObject.SetActive(true);
            logo.gameObject.SetActive(true);
        }
    }
}
