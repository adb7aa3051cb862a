/*
 * Event name strings for incoming data and the server list.
 */
using UnityEngine;

public struct NetEvent
{
    public const string DATA_RECEIVE = "dataReceive";
    public const string SERVER_LIST = "serverList";
}
