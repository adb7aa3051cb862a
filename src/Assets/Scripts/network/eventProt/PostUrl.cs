/*
 * Endpoint address used for a normal login post.
 */
using UnityEngine;

public struct PostUrl
{
    public const string NORMAL_LOGIN = "http://game-server.example/login/";
}
