/*
 * Keeps one static TCP connection and exchanges one UTF-8 line per request. Send reads host and
 * port from PlayerPrefs on every call, reuses the open connection when they are unchanged and
 * otherwise connects anew. Connection state is shared by all callers through the static fields,
 * and DicConnect clears it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// 与服务器的唯一连接：地址取自 PlayerPrefs 的 serverHost / serverPort。
/// </summary>
public class MySocket {
	public static int timeout = 2000;//毫秒
	static TcpClient client;
	static StreamReader reader;
	static StreamWriter writer;
	static string nowHost;
	static int nowPort;

	// 发一行请求，读回一行应答；连不上或超时返回 null
	public static string Send(string line){
		string host = PlayerPrefs.GetString("serverHost");
		int port = PlayerPrefs.GetInt("serverPort");
		if(string.IsNullOrEmpty(host) || port <= 0){
			Debug.LogError("未设置服务器地址 serverHost / serverPort");
			return null;
		}
		// 旧连接断了就重连一次
		for(int i = 0; i < 2; i++){
			// Reuse only applies when a client exists and the stored host and port still match;
			// otherwise Connect replaces it.
			bool old = client != null && host == nowHost && port == nowPort;
			try{
				if(!old)
					Connect(host, port);
				writer.WriteLine(line);
				writer.Flush();
				string back = reader.ReadLine();
				// A null line means the server closed the stream; the connection is dropped so the
				// next pass reconnects.
				if(back != null)
					return back;
				DicConnect();
			}catch(Exception e){
				Debug.LogError("网络错误 " + host + ":" + port + " " + e.Message);
				DicConnect();
			}
			// Only a failure on a reused connection earns a second try; a fresh connection that
			// fails ends the loop, so one call connects at most twice.
			if(!old)
				break;
		}
		return null;
	}

	static void Connect(string host, int port){
		DicConnect();
		TcpClient c = new TcpClient();
		try{
			// Wait returns false when the connection is not made within timeout ms; a refused
			// connection arrives wrapped in an AggregateException, and its inner exception is
			// rethrown.
			if(!c.ConnectAsync(host, port).Wait(timeout))
				throw new IOException("连接超时");
		}catch(AggregateException e){
			c.Close();
			throw e.InnerException;
		}catch{
			c.Close();
			throw;
		}
		// With these timeouts a silent server makes ReadLine throw, and Send catches that as a
		// network error.
		c.ReceiveTimeout = timeout;
		c.SendTimeout = timeout;
		NetworkStream st = c.GetStream();
		// UTF8Encoding(false) writes no byte-order mark, so the first request line starts with its
		// own text.
		reader = new StreamReader(st, new UTF8Encoding(false));
		writer = new StreamWriter(st, new UTF8Encoding(false));
		client = c;
		nowHost = host;
		nowPort = port;
	}

	public static void DicConnect(){
		if(client != null)
			client.Close();
		client = null;
		reader = null;
		writer = null;
	}
}
