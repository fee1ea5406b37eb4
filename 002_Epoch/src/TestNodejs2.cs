/*
 * Connects to a fixed TCP host once per process through static fields, then reads
 * newline-terminated lines on a background thread. The lines reach the main thread through a
 * locked queue, and Update takes out and logs one message per frame. The D key sends a fixed JSON
 * payload with a SHA-256 hash. All connection state is static, so every instance shares one
 * connection, and StartServer starts nothing new while the reader thread is alive.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using Prime31;

public class TestNodejs2 : MonoBehaviour
{



    void Awake()
    {
        // Keeps this component alive across scene loads, so Update keeps draining the static
        // queue.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        StartServer();
    }

    void OnApplicationQuit()
    {
        if (client != null)
            client.Close();
    }

    void Update()
    {
        // Takes out at most one queued message per frame, so a burst of lines is logged over
        // several frames.
        ProcessNodeMsg();

        if (Input.GetKeyDown(KeyCode.D))
        {
            Send();
        }
    }

    #region Node.js Methods

    /// <summary>
    /// networkThread stays non-null while the reader thread runs, and the thread clears it once its
    /// loop ends.
    /// </summary>
    static TcpClient client = null;
    static Thread networkThread = null;

    static Stream stream;
    static StreamReader reader = null;
    static StreamWriter writer = null;

    /// <summary>
    /// Wraps either a received line in msg or a hashtable in dataArray. ReadFromStream only ever
    /// fills msg.
    /// </summary>
    public class NodeMsg
    {
        public string msg;
        public Hashtable dataArray;

        public NodeMsg(string data)
        {
            this.msg = data;
        }

        public NodeMsg(Hashtable data)
        {
            this.dataArray = data;
        }

        /// <summary>
        /// Returns null when there is no readable connection. Otherwise ReadLine blocks the reader
        /// thread until a full line arrives and gives null at end of stream, and either null ends
        /// the loop in StartServer.
        /// </summary>
        public static NodeMsg ReadFromStream()
        {
            if (stream != null && stream.CanRead && reader != null)
                return new NodeMsg(reader.ReadLine());
            return null;
        }

        /// <summary>
        /// Both overloads write to the shared static writer and ignore the instance's own fields.
        /// </summary>
        public void WriteToStream(Hashtable sendData)
        {
            writer.WriteLine(Json.encode(sendData));
            writer.Flush();
        }

        public void WriteToStream(string sendData)
        {
            writer.WriteLine(sendData);
            writer.Flush();
        }
    }

    /// <summary>
    /// Connect runs synchronously on the calling thread before any reader thread exists. If
    /// connecting throws, the exception leaves this method before a thread is created.
    /// </summary>
    static void StartServer()
    {
        if (networkThread == null)
        {
            Connect();

            ThreadStart threadOBJ = new ThreadStart(() =>
            {
                NodeMsg message;

                // Loops until the reader is gone or a read gives no line, and queues each line for
                // the main thread.
                while (reader != null)
                {
                    message = NodeMsg.ReadFromStream();
                    if (message == null || message.msg == null)
                        break;
                    AddItemToQueue(message);
                }

                lock (networkThread)
                {
                    networkThread = null;
                }
            });

            networkThread = new Thread(threadOBJ);
            networkThread.Start();
        }
    }

    /// <summary>
    /// Creates the client and streams only on the first call, and later calls keep the existing
    /// ones.
    /// </summary>
    static void Connect()
    {
        if (client == null)
        {
            string host = "node.game-server.example";
            int port = 8080;

            client = new TcpClient(host, port);
            stream = client.GetStream();
            writer = new StreamWriter(stream);
            reader = new StreamReader(stream);
        }
    }



    static void ProcessNodeMsg()
    {
        NodeMsg msg = GetItemFromQueue();
        if (msg != null)
        {
            Prime31.Utils.logObject(msg);
        }
    }

    #region SharedMethods

    /// <summary>
    /// The reader thread adds to the queue and the main thread takes from it, so both sides lock
    /// the same queue object.
    /// </summary>
    static void AddItemToQueue(NodeMsg item)
    {
        lock (messageQueue)
        {
            messageQueue.Enqueue(item);
        }
    }


    static Queue<NodeMsg> messageQueue = new Queue<NodeMsg>();
    /// <summary>
    /// Returns null when the queue is empty instead of waiting, so Update never stalls on it.
    /// </summary>
    static NodeMsg GetItemFromQueue()
    {
        lock (messageQueue)
        {
            if (messageQueue.Count > 0)
            {
                return messageQueue.Dequeue();
            }
            return null;
        }
    }
    #endregion
    #endregion

    // Test function server
    public static void Send()
    {
        // Returns silently when no connection was made. The payload and hash are built the same
        // way as in TestNodejs, and the message object's own hashtable is ignored because
        // WriteToStream is passed ht directly.
        if (writer == null)
            return;

        Hashtable ht = new Hashtable();

        Dictionary<string, object> dictData = new Dictionary<string, object>();
        dictData.Add("uid", 71);
        dictData.Add("process", "first_connect");
        dictData.Add("money", 3000);
        dictData.Add("isim", "Test User");
        dictData.Add("bundle", "com.example.drivelinecrossover");

        var dataJson = Json.encode(dictData);

        ht.Add("data", dictData);
        ht.Add("hash", Custom.GetHashSha256(dataJson + "SECRET_KEY_PLACEHOLDER"));

        NodeMsg msg = new NodeMsg(ht);

        msg.WriteToStream(ht);
        writer.Flush();
    }
}
