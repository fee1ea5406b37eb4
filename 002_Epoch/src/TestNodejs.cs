/*
 * Opens one TCP connection to a fixed host and port in Start and uses it from the main thread. It
 * checks for newline-terminated text lines each LateUpdate, and on the D key sends a fixed JSON
 * test payload signed with a SHA-256 hash. socketReady guards sending and reading, and CloseSocket
 * ends the connection on quit or destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using Prime31;

public class TestNodejs : MonoBehaviour
{

    bool socketReady;
    TcpClient socket;
    NetworkStream stream;
    StreamWriter writer;
    StreamReader reader;

    string host = "node.game-server.example";
    int port = 8080;

    void Awake()
    {
        
    }

    void Start()
    {
        ConnectToServer();
    }

    void LateUpdate()
    {
        if (socketReady)
        {
            GetData();
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            SendData("hede");
        }
    }

    void ConnectToServer()
    {
        if (socketReady)
        {
            return;
        }

        try
        {
            // The TcpClient constructor connects synchronously, so Start waits until it connects
            // or fails. A failure is only logged and socketReady stays false, so nothing is read
            // or sent later and no reconnect is tried.
            socket = new TcpClient(host, port);
            stream = socket.GetStream();
            writer = new StreamWriter(stream);
            reader = new StreamReader(stream);
            socketReady = true;

            Debug.Log("### Node.js Sunucusuna bağlandık ###");
        }
        catch (System.Exception e)
        {
            Debug.Log("### Node.js SUNUCUYA BAĞLANAMADIK :" + e + " ###");
        }
    }

    void GetData()
    {
        string data = string.Empty;


        // DataAvailable keeps an idle connection from stalling the frame, and at most one line is
        // read per frame. If only part of a line has arrived, ReadLine still waits for the rest.
        if (stream != null && stream.DataAvailable)
        {
            data = reader.ReadLine();
            if (data != null)
                Debug.Log("SUNUCUDAN MESAJ VAR: " + data);
        }
    }

    void SendData(string data)
    {
        if (!socketReady)
        {
            Debug.Log("SUNUCUYA MESAJ GÖNDEREMEYİZ, SOCKET BAĞLI DEĞİL");
            return;
        }

        try
        {
            Hashtable ht = new Hashtable();

            Dictionary<string, object> dictData = new Dictionary<string, object>();

            dictData.Add("uid", 71);
            dictData.Add("process", "first_connect");
            dictData.Add("money", 3000);
            dictData.Add("isim", "Test User");
            dictData.Add("bundle", "com.example.drivelinecrossover");
            
            // The hash covers the encoded dictData text plus a fixed suffix, and the same
            // dictionary is nested under "data". A receiver that encodes it the same way can
            // therefore recompute and compare the hash.
            var dataJson = Json.encode(dictData);

            ht.Add("data", dictData);
            ht.Add("hash", Custom.GetHashSha256(dataJson + "SECRET_KEY_PLACEHOLDER"));

            // Each message is one JSON object on its own line. Flush is needed because
            // StreamWriter buffers and would otherwise hold the text back.
            writer.WriteLine(Json.encode(ht));
            writer.Flush();
        }
        catch (System.Exception e)
        {
            Debug.Log("error: " + e);
        }

    }

    /// <summary>
    /// The socketReady guard makes a second call harmless, such as OnDestroy running after
    /// OnApplicationQuit has already closed the connection.
    /// </summary>
    void CloseSocket()
    {
        if (!socketReady)
        {
            return;
        }
        writer.Close();
        reader.Close();
        socket.Close();
        socketReady = false;
    }

    void OnApplicationQuit()
    {
        CloseSocket();
    }

    void OnDestroy()
    {
        CloseSocket();
    }
}
