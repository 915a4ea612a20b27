/*
 * Runs Client.ValidateTransacction against a locally started server, first while the server
 * answers and then against a port where nothing listens. Each time it checks that the callback
 * gives exactly one false answer and counts the numbered retry lines in the log.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Client's server calls against the server stand-in, started here on a free local port.</summary>
public class ServerTests : GameTest
{
    readonly Client client;

    public ServerTests()
    {
        StartServer();
        client = Add<Client>("Client");
        client.Pie = "test-key";
        client.PieNumber = 3;
    }

    [Fact]
    public void ValidationIsRefusedAtOnceByTheServerAndAfterThreeTriesWhenUnreachable()
    {
        RegisterManager.username = "-1";
        var answers = new List<bool>();
        client.ValidateTransacction("-1", "pack_1", "token", valid => answers.Add(valid));
        Until(() => answers.Count > 0);
        // Running half a second more after the first answer shows that no second callback arrives.
        Player.Run(0.5f);
        Assert.Equal(new[] { false }, answers);
        // When the server answers, the refusal comes without any failed-step line.
        Assert.DoesNotContain(Log, l => l.StartsWith("Validate Step"));

        answers.Clear();
        // Every try fails to connect and logs its numbered step, so three step lines come before
        // the single false answer.
        Client.Port = ":" + GameServer.Server.FreePort() + "/";   // nothing listens there
        client.ValidateTransacction("-1", "pack_1", "token", valid => answers.Add(valid));
        Until(() => answers.Count > 0);
        Player.Run(0.5f);
        Assert.Equal(new[] { false }, answers);
        Assert.Equal(new[] { "Validate Step 1 Failed", "Validate Step 2 Failed", "Validate Step 3 Failed" },
            Log.FindAll(l => l.StartsWith("Validate Step")));
        NoErrors();
    }
}
