using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pings the battle server every Interval seconds and shows the round trip in PingText.
/// </summary>
public class PingUtil : MonoBehaviour
{
    public Text PingText;
    public float Interval = 2f;

    private string _ip;
    private volatile bool _pinging;
    /// <summary>
    /// Last round trip in ms, -1 while unknown or unreachable. Written by the ping's callback.
    /// </summary>
    private volatile int _ms = -1;

    public void SendIp(string ip)
    {
        _ip = ip;
        _ms = -1;
        CancelInvoke("DoPing");
        if (!string.IsNullOrEmpty(ip))
        {
            InvokeRepeating("DoPing", 0f, Interval);
        }
    }

    private void DoPing()
    {
        if (_pinging)
        {
            return;
        }
        _pinging = true;
        System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
        ping.PingCompleted += (sender, e) =>
        {
            _ms = e.Error == null && e.Reply != null && e.Reply.Status == IPStatus.Success ? (int)e.Reply.RoundtripTime : -1;
            _pinging = false;
            ping.Dispose();
        };
        try
        {
            ping.SendAsync(_ip, 1000, null);
        }
        catch (System.Exception)
        {
            _ms = -1;
            _pinging = false;
            ping.Dispose();
        }
    }

    private void Update()
    {
        if (PingText != null)
        {
            PingText.text = _ms >= 0 ? _ms + "ms" : "--";
        }
    }

    private void OnDestroy()
    {
        CancelInvoke("DoPing");
    }
}
