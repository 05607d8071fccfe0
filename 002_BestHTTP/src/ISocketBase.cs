/*
 * Socket connection contract: connect to an address, reconnect, or disconnect. Connect and
 * reconnect take success and failure callbacks, and every call takes an optional log string.
 */
using System;

public interface ISocketBase
{
    void Connect(bool reConnect, string ip, int port, Action<object> succeedCallback, Action<object> failCallback, string log = "");

    void ReConnect(Action<object> succeedCallback, Action<object> failCallback, string log = "");

    void DisConnect(string log = "");
}
