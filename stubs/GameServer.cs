// Stand-in for the game server, not a game server: a TCP listener on this machine, on the port of
// src/Config/Server.json, answering the battle-power load, claim and try-battle commands from its
// state file (stubs/GameServerState.json) and the reward config. Tests start it themselves.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class GameServer : IDisposable
{
    readonly TcpListener mListener;
    readonly JsonObject mState;
    readonly JsonValue mRewardRows = BJUtility.LoadJsonConfig("GameConfigRewardBattleCombat").Get("root");
    int mBattles;

    GameServer(string statePath)
    {
        mState = JsonNode.Parse(File.ReadAllText(statePath)).AsObject();
        mListener = new TcpListener(IPAddress.Loopback, BJUtility.LoadJsonConfig("Server").Get("port").GetInt());
        mListener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    /// <summary>Starts with the state file beside the assembly, or the one named.</summary>
    public static GameServer Start(string statePath = null)
    {
        return new GameServer(statePath ?? Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "GameServerState.json"));
    }

    public void Dispose()
    {
        mListener.Stop();
    }

    void Serve()
    {
        try
        {
            while (true)
            {
                using TcpClient client = mListener.AcceptTcpClient();
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                writer.WriteLine(Answer(JsonNode.Parse(new StreamReader(client.GetStream()).ReadLine())).ToJsonString());
            }
        }
        catch (SocketException)
        {
            // Stopped.
        }
    }

    JsonObject Answer(JsonNode request)
    {
        int power = (int)mState["battleCombat"];
        JsonArray received = mState["received"].AsArray();
        switch ((CmdID)(int)request["cmd"])
        {
            case CmdID.BattlePowerActLoad:
                return new JsonObject { ["code"] = 0, ["battleCombat"] = power, ["ranks"] = mState["ranks"].DeepClone() };
            case CmdID.BattlePowerActGetReward:
                int score = (int)request["score"];
                for (int i = 0; i < mRewardRows.GetLength(); i++)
                {
                    JsonValue row = mRewardRows.Get(i);
                    if (row.Get("type").GetInt() == 2 && row.Get("targetStart").GetInt() == score && score <= power && !received.Any(r => (int)r == score))
                    {
                        received.Add(score);
                        return new JsonObject { ["code"] = 0, ["rewards"] = JsonNode.Parse(row.Get("rewardInfo").GetString()) };
                    }
                }
                return new JsonObject { ["code"] = 1 };
            default:
                return new JsonObject { ["code"] = 0, ["battleId"] = ++mBattles, ["eidolonId"] = request["eidolonId"].DeepClone() };
        }
    }
}
