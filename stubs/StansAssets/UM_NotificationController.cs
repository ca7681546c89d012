// Stand-in for Stan's Assets Ultimate Mobile UM_NotificationController: no device notification is
// made; the scheduled local notifications are kept in a list (and printed) so they can be read.
using System.Collections.Generic;
using UnityEngine;

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
    public class LocalNotification
    {
        public int Id;
        public string Title;
        public string Message;
        public int Seconds;
    }

    public List<LocalNotification> m_Scheduled = new List<LocalNotification>();
    int m_NextId = 1;

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        LocalNotification n = new LocalNotification();
        n.Id = m_NextId++;
        n.Title = title;
        n.Message = message;
        n.Seconds = seconds;
        m_Scheduled.Add(n);
        Debug.Log("[Notification] in " + seconds + " s: " + title + ": " + message);
        return n.Id;
    }

    public void CancelAllLocalNotifications()
    {
        m_Scheduled.Clear();
        Debug.Log("[Notification] all cancelled");
    }
}
