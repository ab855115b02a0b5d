using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;

public enum CmdID : short
{
    BattlePowerActLoad = 3601,
    BattlePowerActGetReward = 3602,
    TryBattle = 3603,
}

public class SocketNetCommand
{
    public readonly JsonObject request = new JsonObject();
    public readonly Action<JsonValue> onSuccess;
    public readonly Action<JsonValue> onFail;

    public SocketNetCommand(short cmd, Action<JsonValue> onSuccess, Action<JsonValue> onFail)
    {
        request["cmd"] = cmd;
        this.onSuccess = onSuccess;
        this.onFail = onFail;
    }

    public void AddField(string key, int value)
    {
        request[key] = value;
    }
}

/// <summary>Talks to the game server named in Config/Server.json; answers are handled in the next frame.</summary>
public class SocketManager : MonoBehaviour
{
    static SocketManager sInstance;
    static readonly JsonValue sServer = BJUtility.LoadJsonConfig("Server");
    readonly Queue<Action> mAnswers = new Queue<Action>();

    public static SocketManager GetInstance()
    {
        if (!sInstance)
        {
            sInstance = new GameObject("SocketManager").AddComponent<SocketManager>();
        }
        return sInstance;
    }

    /// <summary>
    /// Sends the command as one JSON line and reads one line back. Code 0 calls onSuccess; any other
    /// code, or a failed connection, calls onFail.
    /// </summary>
    public void Send(SocketNetCommand command)
    {
        JsonValue answer = null;
        try
        {
            using TcpClient client = new TcpClient(sServer.Get("host").GetString(), sServer.Get("port").GetInt());
            client.ReceiveTimeout = 5000;
            StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            writer.WriteLine(command.request.ToJsonString());
            answer = JsonUtility.ToObjectFromJS(new StreamReader(client.GetStream()).ReadLine());
        }
        catch (Exception e)
        {
            Debug.Log("command " + command.request["cmd"] + " failed: " + e.Message);
        }
        bool success = answer != null && answer.Get("code").GetInt() == 0;
        mAnswers.Enqueue(() => (success ? command.onSuccess : command.onFail)(answer));
    }

    void Update()
    {
        while (mAnswers.Count > 0)
        {
            mAnswers.Dequeue()();
        }
    }
}

public static class TryBattleSceneHandler
{
    /// <summary>Whether the trial battle comes from the battle-power event.</summary>
    public static bool isBattlePowerAct;

    /// <summary>Sends the trial battle command; the battle itself is not part of these scripts, so its answer is logged.</summary>
    public static void SendBattle(int eidolonId)
    {
        SocketNetCommand command = new SocketNetCommand((short)CmdID.TryBattle,
            json => Debug.Log("try battle answer: " + json),
            json => Debug.Log("try battle failed"));
        command.AddField("eidolonId", eidolonId);
        command.AddField("battlePowerAct", isBattlePowerAct ? 1 : 0);
        SocketManager.GetInstance().Send(command);
    }
}
