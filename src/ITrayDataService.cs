/*
 * Declares what a tray component offers: adding and removing activity and indication collections
 * or single items, and showing a balloon tip. Each remove method returns a bool.
 */
namespace Wcct.Infrastructure {
    public interface ITrayDataService {
        void AddActivityCollection(ISpecializedObservableCollection<object> activities);

        bool RemoveActivityCollection(ISpecializedObservableCollection<object> activities);

        void AddActivity(object activity);

        bool RemoveActivity(object activity);

        void AddIndicationCollection(ISpecializedObservableCollection<Indication> indications);

        bool RemoveIndicationCollection(ISpecializedObservableCollection<Indication> indications);

        void AddIndication(Indication indication);

        bool RemoveIndication(Indication indication);

        void ShowBalloonTip(int timeout, string tipTitle, string tipText, int tipIcon);
    }
}
