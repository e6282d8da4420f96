/*
 * Drives the HUD from game events. A countdown timer raises TimerRanOff once at zero. A
 * collected-package counter flashes the exit prompt when all packages are found. Weapon events
 * feed the ammo, spare-magazine and shot-cooldown displays. LinkToHUD must run before
 * UpdatePackageCount and before the first Update, since both write to hud, and Update also reads
 * PlayerInteractionRef every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using InteractionSystem;
using WeaponSystem;
using Objects;

namespace HUDSystem {

    public class HUDManager : MonoBehaviour
    {
        [HideInInspector] public bool isTimerOn;

        int currentCollectedPackages = 0;
        int totalPackages;

        float timeLeft;
        float shootingCooldownTimer;
        float shootingCDTimeLeft;

        public delegate void TimerRanOffDelegate ();
        public event TimerRanOffDelegate TimerRanOff;

        HUD hud;

        public PlayerInteraction PlayerInteractionRef { get; set; }

        void Start() {
            isTimerOn = true;
        }

        void Update() {
            if(isTimerOn) {
                if (timeLeft > 0) {
                    timeLeft -= Time.deltaTime;
                    UpdateTimer(timeLeft);
                } else {
                    timeLeft = 0;
                    TimerRanOff?.Invoke();
                    isTimerOn = false;
                }
            }

            if(shootingCDTimeLeft > 0.01f) {
                shootingCDTimeLeft -= Time.deltaTime;
                // The fill rises from 0 just after a shot to 1 as the cooldown ends; with a 0.5 s
                // cooldown and 0.25 s left, Lerp(1, 0, 0.5) gives 0.5.
                hud.shotCooldownImage.fillAmount = Mathf.Lerp(1, 0, shootingCDTimeLeft / shootingCooldownTimer);
            } else {
                shootingCDTimeLeft = 0;
                hud.shotCooldownImage.fillAmount = 0;
            }

            hud.interactionPromptText.enabled = PlayerInteractionRef.CurrentInteractable != null;
        }

        public void LinkToHUD(HUD hudToLink) {
            hud = hudToLink;
            hud.collectedPackagesText.text = $"0/{totalPackages}";
            timeLeft = hud.timerLength;
            hud.exitPromptText.enabled = false;
        }

        public void UpdatePackageCount(int packagesCount) {
            totalPackages = packagesCount;
            UpdatePackages();
        }

        void UpdateTimer(float currentTime) {
            // Adding one second rounds the display up: 59.4 s left becomes 60.4 and shows 01:00,
            // and 0.5 s left shows 00:01.
            currentTime += 1;

            float minutes = Mathf.FloorToInt(currentTime / 60);
            float seconds = Mathf.FloorToInt(currentTime % 60);

            hud.timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }

        void UpdatePackages() {
            hud.collectedPackagesText.text = $"{currentCollectedPackages}/{totalPackages}";
        }

        void AddPackage() {
            currentCollectedPackages++;
            UpdatePackages();

            // The prompt appears only when the count reaches the total exactly; with a total of 0
            // the first package makes the count 1, so it never fires.
            if(currentCollectedPackages == totalPackages) {
                UpdateExitPrompt();
            }
        }

        void UpdateAmmo(int currentAmmo, int magSize) {
            hud.ammoText.text = $"{currentAmmo}/{magSize}";
        }

        void UpdateShotCooldown (Weapon weapon) {
            // Restarts the countdown from the full length set in SubscribeToWeaponEvent; while
            // that length is 0 the cooldown image stays empty.
            shootingCDTimeLeft = shootingCooldownTimer;
        }

        void UpdateAmmoMag (bool playerHasSecondaryMag) {
            hud.ammoMagImage.enabled = playerHasSecondaryMag;
        }

        void UpdateExitPrompt() {
            hud.exitPromptText.enabled = true;
            StartCoroutine(FlashUIElement(hud.exitPromptText, 15.0f, 2.0f, 1.0f));

        }

        public void SubscribeToPackageEvent(Package package) {
            package.Collected += AddPackage;
        }

        public void SubscribeToWeaponEvent(Weapon weapon) {
            weapon.onUpdateAmmo += UpdateAmmo;
            weapon.onSecondaryMagUpdated += UpdateAmmoMag;
            weapon.Shot += UpdateShotCooldown;

            // The length is copied once, and a later weapon subscribed here replaces it.
            shootingCooldownTimer = weapon.shootingCooldown;
        }

        IEnumerator FlashUIElement(MaskableGraphic uiElement, float time, float stayOnTime, float stayOffTime) {
            float currentTime = 0.0f;

            while(currentTime < time) {
                // Alpha 0 turns the element on for stayOnTime, and any other alpha hides it for
                // stayOffTime. currentTime adds up the waits, so with 15, 2 and 1 the element
                // cycles off for 1 s and on for 2 s five times, then gets disabled.
                switch (uiElement.color.a) {
                    case 1:
                    default:
                        uiElement.color = new Color(uiElement.color.r, uiElement.color.g, uiElement.color.b, 0);
                        currentTime += stayOffTime;
                        yield return new WaitForSeconds(stayOffTime);
                        break;
                    case 0:
                        uiElement.color = new Color(uiElement.color.r, uiElement.color.g, uiElement.color.b, 1);
                        currentTime += stayOnTime;
                        yield return new WaitForSeconds(stayOnTime);
                        break;
                }
            }

            uiElement.enabled = false;
        }
    }
}
