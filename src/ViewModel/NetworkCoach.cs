/*
 * Serves one coach's TCP connection on a thread-pool thread: the constructor starts a loop that
 * polls the socket, XOR-decodes whatever arrives and dispatches it by the leading numeric id of
 * its ';'-separated fields. A login gets the team names and then the scores; outgoing messages are
 * a 4-byte length followed by the ASCII text. The loop ends when the peer closes, a pass throws or
 * a handler returns false, and Disconnect then tells the peer and hands the coach to AppLogic on
 * the UI thread.
 */
using QuizBowlMatch.Model;
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;

namespace QuizBowlMatch.ViewModel
{
    class NetworkCoach
    {
        private static object thisLock = new object();
        private static uint key = 119;

        public TcpClient mClient;
        public bool mValidated = false;
        public bool mNeedToSendStatus = false;
        public PersonsData mPersons;
        public bool mRunning = false;
        public string mTempName;

        /// <summary>
        /// XOR is its own inverse, so one call encodes and a second call on the result restores the
        /// original; the length never changes.
        /// </summary>
        public static string XOR_EncryptDecrypt(string str)
        {
            char[] strChar = str.ToCharArray();
            for (int i = 0; i < strChar.Length; i++)
            {
                strChar[i] ^= (char)key;
            }
            return new string(strChar);
        }

        public NetworkCoach(TcpClient client)
        {
            mClient = client;
            // OnLifeCycle starts at once on a pool thread; there is no separate start call.
            ThreadPool.QueueUserWorkItem(OnLifeCycle, this);
        }

        public void SendTeams(int numTeams, 
                                string team1, string team2, string team3 = "", string team4 = "", string team5 = "",
                                string team6 = "", string team7 = "", string team8 = "", string team9 = "", string team10 = "")
        {
            // All ten slots always go out, unused ones empty: SendTeams(2, "A", "B") sends
            // "4;2;A;B;;;;;;;;".
            SendData(mClient, "4;" + numTeams.ToString() + ";" + team1 + ";" + team2 + ";" + team3 + ";" + team4 + ";" + team5 + ";" + team6 + ";" + team7 + ";" + team8 + ";" + team9 + ";" + team10);
        }

        public void SendScores(int numTeams,
                                string team1, string team2, string team3 = "", string team4 = "", string team5 = "",
                                string team6 = "", string team7 = "", string team8 = "", string team9 = "", string team10 = "")
        {
            SendData(mClient, "5;" + numTeams.ToString() + ";" + team1 + ";" + team2 + ";" + team3 + ";" + team4 + ";" + team5 + ";" + team6 + ";" + team7 + ";" + team8 + ";" + team9 + ";" + team10);
        }

        /// <summary>
        /// This and SendLogout write to the client of the coach passed in, not to this instance's
        /// client.
        /// </summary>
        public void SendHeartbeat(NetworkCoach nw)
        {
            SendData(nw.mClient, "11;");
        }

        public void SendLogout(NetworkCoach nw)
        {
            SendData(nw.mClient, "20;");
        }

        /// <summary>
        /// The goodbye "0;" goes out before the flags are cleared; clearing mRunning also ends the
        /// receive loop at its next check when called from another thread. The AppLogic hand-off
        /// runs synchronously on the UI thread, and any exception from it is swallowed.
        /// </summary>
        public void Disconnect()
        {
            if (mClient != null)
            {
                SendData(mClient, "0;");
            }
           
            mValidated = false;
            mNeedToSendStatus = false;
            mRunning = false;

            try
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    AppLogic.gInstance.DisconnectCoach(this);
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returning false ends the receive loop; unknown ids return true. A non-numeric id or a
        /// missing field throws, and the receive loop logs it.
        /// </summary>
        private static bool ProcessMessage(NetworkCoach nw, string msg)
        {
            string[] parts = msg.Split(';');
            int id = int.Parse(parts[0]);

            switch (id)
            {
                case 0:
                    {
                        nw.mTempName = parts[1];
                        AppLogic.DebugLog("User Logging In: " + nw.mTempName);
                        //if every team already has a coach, just quit out
                        if (AppLogic.mCoaches.Count > AppLogic.gInstance.GetNumTeams())
                        {
                            // The test is strictly greater-than: with 4 teams it passes only when
                            // 5 or more coaches are registered.
                            return false;
                        }

                        //"4;# teams;team name;team name;...team name;"
                        string cmd = "4;" + AppLogic.gInstance.GetNumTeams() + ";";
                        
                        // For two teams this builds "4;2;Red;Blue;" from the first GetNumTeams
                        // entries of TeamsData.
                        for(int ctr = 0; ctr < AppLogic.gInstance.GetNumTeams(); ctr++)
                        {
                            cmd += AppData.gInstance.TeamsData[ctr].Name + ";";
                        }
                        SendData(nw.mClient, cmd);

                        // Blocks this coach's pool thread for one second between the team list and
                        // the scores.
                        Thread.Sleep(1000);
                        // Scores for team indices 0 to 5 fill slots 1 to 6; slots 7 to 10 go out
                        // empty.
                        nw.SendScores(AppLogic.gInstance.GetNumTeams(),
                                      ScoreManager.Instance.GetTeamScore(0).ToString(),
                                      ScoreManager.Instance.GetTeamScore(1).ToString(),
                                      ScoreManager.Instance.GetTeamScore(2).ToString(),
                                      ScoreManager.Instance.GetTeamScore(3).ToString(),
                                      ScoreManager.Instance.GetTeamScore(4).ToString(),
                                      ScoreManager.Instance.GetTeamScore(5).ToString());

                    }
                    break;

                case 3:
                    {
                        string team = parts[1];
                        int teamId = 0;
                        int.TryParse(team, out teamId);

                        SendData(nw.mClient, "1;1;");       
                    }
                    break;
                // Heartbeats get no reply; returning true keeps the connection.
                case 11://heartbeat

                    break;
            }
            return true;
        }

      

        

        /// <summary>
        /// Sends a 4-byte length from BitConverter in the machine's byte order, then the ASCII body
        /// without XOR: "11;" is a length of 3 followed by 3 bytes. Non-ASCII characters become
        /// '?'. A client not marked connected gets nothing, and write errors are swallowed.
        /// </summary>
        public static void SendData(TcpClient c, string msg)
        {

            if (!c.Connected)
            {
                return;
            }
            NetworkStream ns = c.GetStream();


            //Original
            Byte[] sendBytes = Encoding.ASCII.GetBytes(msg);

            //the extra bits required
            Byte[] headerBytes = new Byte[4];

            //Header
            headerBytes = BitConverter.GetBytes(sendBytes.Length);


            try
            {
                //Send header
                ns.Write(headerBytes, 0, 4);
                //Send body
                ns.Write(sendBytes, 0, sendBytes.Length);
            }
            catch (Exception e)
            {
                //client disconnected
            }
        }

        /// <summary>
        /// Each pass polls with a zero timeout and then sleeps 10 ms. A readable socket whose
        /// one-byte peek returns 0 has been closed by the peer, so it disconnects and returns; any
        /// exception outside the read block breaks the loop and disconnects after it.
        /// </summary>
        private static void OnLifeCycle(object state)
        {
            NetworkCoach nw = (NetworkCoach)state;
            TcpClient c = nw.mClient;
            NetworkStream ns = c.GetStream();
            nw.mRunning = true;
            while (nw.mRunning)
            {
                try
                {

                    if (c.Client.Poll(0, SelectMode.SelectError))
                    {
                        AppLogic.DebugLog(nw.mPersons.Name + " : Poll Select Error");
                        nw.mRunning = false;
                    }

                    if (c.Client.Poll(0, SelectMode.SelectRead))
                    {
                        Byte[] peek = new Byte[1];
                        if (c.Client.Receive(peek, SocketFlags.Peek) == 0)
                        {
                            AppLogic.DebugLog(nw.mPersons.Name + " : Disconnected");
                            nw.mRunning = false;
                            nw.Disconnect();
                            return;
                        }
                        else
                        {
                            nw.mRunning = true;
                        }
                    }

                    //read incoming data
                    if (c.Client.Poll(0, SelectMode.SelectRead) && ns.CanRead)
                    {
                        // Whatever one Read returns, up to ReceiveBufferSize bytes, is handled as
                        // one message; exceptions from reading or handling are logged here and the
                        // loop carries on.
                        var bytes = new byte[c.ReceiveBufferSize];
                        try
                        {
                            int count = ns.Read(bytes, 0, c.ReceiveBufferSize);
                            string msg = System.Text.Encoding.UTF8.GetString(bytes, 0, count);
                            nw.mRunning = ProcessMessage(nw, XOR_EncryptDecrypt(msg));
                        }
                        catch (Exception e)
                        {
                            AppLogic.DebugLog(nw.mPersons?.Name + " : Read Empty " + e.Message);
                        }
                    }

                    Thread.Sleep(10);
                }
                catch (Exception e)
                {
                    if (nw != null)
                    {
                        if (nw.mPersons != null)
                        {
                            AppLogic.DebugLog("OnLifeCycle Exp1: " + nw.mPersons.Name + " : " + e.Message + "::" + e.InnerException);
                        }
                    }
                    AppLogic.DebugLog("OnLifeCycle Exp2: " + e.Message + "::" + e.InnerException);
                    break;
                }
            }//while
            nw.Disconnect();
        }
    }


  
}
