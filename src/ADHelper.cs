/*
 * Shows interstitial ads, offers ad-based revives and prompts at most once a day to buy ad
 * removal, all through RiseSdk, with the purchase flag and last prompt day kept in PlayerPrefs.
 * Awake sets the singleton and loads both saved values, and StartGame resets per-run timing and
 * revive counts. The pause and pass-level ads each try the daily purchase prompt after showing.
 * Revives go CanShowReviveAD, then ShowReviveAD, then Revive, either through the SDK reward event
 * or a five-second fallback. A purchase goes from the confirm dialog's positive response to
 * DoHideADBilling and then OnPayment.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Scripts.LorleNex
{
    public class ADHelper : MonoBehaviour
    {
        public static ADHelper Instance;
        [HideInInspector]
        public bool IsBuyHideADBilling;
        [HideInInspector]
        public double LastShowHideADBillingDay;
        [HideInInspector]
        public float LastShowADTime;
        [Range(0, 1000)]
        public float ShowADInterval;
        public int ShowReviveADTimes = 2;
        [Range(0, 1)]
        public float ShowReviveADRate = 0.5f;
        [HideInInspector]
        public bool IsFreeRevive;
        private int HadBeenShowReviveADTimes;
        [HideInInspector]
        public bool ReviveWithBilling;
        private bool IsRevived;

        void Awake()
        {
            // A second copy removes only its own component, so the first instance stays the shared
            // one.
            if (Instance)
            {
                Destroy(this);
            }
            else
            {
                Instance = this;
                IsBuyHideADBilling = PlayerPrefs.GetInt("IsBuyHideADBilling", 0) == 1;
                // The default "0" is below any real day count, so the first eligible ad brings up
                // the prompt.
                LastShowHideADBillingDay = double.Parse(PlayerPrefs.GetString("LastShowHideADBillingDay", "0"));
            }
        }

        public void StartGame()
        {
            // Stamping the start time makes the first pass-level ad wait a full ShowADInterval.
            LastShowADTime = Time.timeSinceLevelLoad;
            HadBeenShowReviveADTimes = 0;
            IsFreeRevive = false;
        }

        public void ShowPauseAD()
        {
            if (IsBuyHideADBilling) return;

            RiseSdk.Instance.ShowAd("pause");
            ShowHideADBilling();
        }

        public void ShowPassLevelAD()
        {
            // With an interval of 60, a last ad at 30 and the time now at 80, the gap is 50, so no
            // ad is shown.
            if (IsBuyHideADBilling || (Time.timeSinceLevelLoad - LastShowADTime) < ShowADInterval) return;

            LastShowADTime = Time.timeSinceLevelLoad;
            RiseSdk.Instance.ShowAd("passlevel");
            ShowHideADBilling();
        }

        public bool CanShowReviveAD()
        {
            // When offline, it returns false and leaves ReviveWithBilling untouched.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                IsFreeRevive = false;
                return IsFreeRevive;
            }

            ReviveWithBilling = false;
            // Once ShowReviveADTimes revives have happened in this run, this is false. Before
            // that, with a rate of 0.5, about half of the calls return true.
            IsFreeRevive = HadBeenShowReviveADTimes < ShowReviveADTimes && Random.Range(0, 1f) < ShowReviveADRate;
            return IsFreeRevive;
        }

        public void ShowReviveAD()
        {
            IsRevived = false;
            // Removing the handler before adding it stops Revive from being subscribed twice
            // across calls.
            RiseSdkListener.OnRewardAdEvent -= Revive;
            RiseSdkListener.OnRewardAdEvent += Revive;
            ReviveWithBilling = true;
            RiseSdk.Instance.ShowRewardAd(1);
            // The coroutine is started by its method name. If no successful reward event with id 1
            // arrives within five seconds, the revive is granted anyway.
            StartCoroutine("CheckTimeOut");
        }

        private IEnumerator CheckTimeOut()
        {
            yield return new WaitForSeconds(5);
            if (!IsRevived)
            {
                Revive(true, 1);
            }
        }

        private void Revive(bool result, int id)
        {
            // Failed results and other ids are ignored, and the handler stays subscribed.
            if (result && id == 1)
            {
                IsRevived = true;
                HadBeenShowReviveADTimes++;
                RiseSdkListener.OnRewardAdEvent -= Revive;
                UIManagerOz.SharedInstance.inGameVC.resurrectMenu2.OnResurrect();
                IsFreeRevive = false;
                ReviveWithBilling = false;
            }
        }

        private void ShowHideADBilling()
        {
            if (IsBuyHideADBilling) return;
            // Today's midnight ticks give a whole number of days, so comparing them allows at most
            // one prompt per calendar day.
            var today = new System.TimeSpan(System.DateTime.Today.Ticks);
            if (LastShowHideADBillingDay < today.TotalDays)
            {
                LastShowHideADBillingDay = today.TotalDays;
                PlayerPrefs.SetString("LastShowHideADBillingDay", LastShowHideADBillingDay.ToString());
                PlayerPrefs.Save();

                UIConfirmDialogOz.onNegativeResponse -= CancelHideADBilling;
                UIConfirmDialogOz.onPositiveResponse -= DoHideADBilling;
                UIConfirmDialogOz.onNegativeResponse += CancelHideADBilling;
                UIConfirmDialogOz.onPositiveResponse += DoHideADBilling;
                UIManagerOz.SharedInstance.confirmDialog.ShowConfirmDialog("Lbl_RemoveAds", "Btn_No", "Btn_Yes");
            }
        }

        private void DoHideADBilling()
        {
            UIConfirmDialogOz.onNegativeResponse -= CancelHideADBilling;
            UIConfirmDialogOz.onPositiveResponse -= DoHideADBilling;

            RiseSdkListener.OnPaymentEvent -= OnPayment;
            RiseSdkListener.OnPaymentEvent += OnPayment;
            // Product 9 is the id that OnPayment checks before saving the purchase.
            RiseSdk.Instance.Pay(9);
        }

        private void OnPayment(int flag, int id)
        {
            RiseSdkListener.OnPaymentEvent -= OnPayment;
            if (flag == 1)
            {
                // An id offset by 10000 is treated as an earlier purchase: the player sees a
                // toast, then the offset is removed before the check.
                if (id >= 10000)
                {
                    id -= 10000;
                    RiseSdk.Instance.Toast("Last Time You Payed For Hide AD.");
                }

                if (id == 9)
                {
                    IsBuyHideADBilling = true;
                    PlayerPrefs.SetInt("IsBuyHideADBilling", 1);
                    PlayerPrefs.Save();
                }
            }
        }

        private void CancelHideADBilling()
        {
            UIConfirmDialogOz.onNegativeResponse -= CancelHideADBilling;
            UIConfirmDialogOz.onPositiveResponse -= DoHideADBilling;
        }
    }
}
