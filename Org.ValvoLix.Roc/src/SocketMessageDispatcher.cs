#define DEBUG_SOCKET_MESSAGE_DISPATCHER
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

using org.valvolix.roc.protocol.protobuf;
using Org.ValvoLix.Roc.Protocol.Thrift;

namespace Org.ValvoLix.Roc {
	public class SocketMessageDispatcher: MessageDispatcher {
		
		#region Member variables defination.
		protected IPAddress[] remoteAddressArray;
		public int maxConnectRetryCount = 2;
		public int maxNetworkFaults = 5;
		public float idleTime = 60f;
		public int socketReceiveTimeout = 1000;
		public int socketSendTimeout = 1000;
		
		protected sealed class StateObject {
			public static readonly int SIZE_OF_BUFFER = 655380;
			public byte[] buf = new byte[SIZE_OF_BUFFER];
			public int curPos = 0;
			public int dataSize = 0;
			public Socket owner = null;
			private StateObject() { }
			
			public void receiveFlagAndSize() {
				if (curPos > 4 && dataSize == 0) {
					dataSize = buf[1] << 16 | buf[2] << 8 | buf[3];
				}
			}

			// creator.
			public static StateObject creator() {
				return new StateObject();
			}

			// init.
			public static void init(StateObject obj, params object[] parameters) {
				obj.curPos = 0;
				obj.dataSize = 0;
			}
		};
		
		protected float lastWriteTime = 0f;
		protected Socket socket = null;
		
		protected readonly ObjectPool<StateObject> stateObjPool = new ObjectPool<StateObject>(StateObject.creator, StateObject.init, null, 2);
		
		protected readonly Queue<NetPackage> receiveList = new Queue<NetPackage>(); 			// Receive net package list.
		protected readonly Queue<NetPackage> sendList = new Queue<NetPackage> (); 			// Send net package list.
		
		protected bool networkFault = false;
		protected readonly object lockNetworkFault = new object();
		protected int networkFaultCounter = 0;
		
		protected object userSession = null;
		
		protected ManualResetEvent connectDone = new ManualResetEvent(false);					// Synchronize the process of BeginConnect.
		#endregion
		
		#region Functions defination.
		protected void Awake() {
			GameObject.DontDestroyOnLoad(this.gameObject);

			MessageMan.isDumpMessageSentReceived = this.isDumpMessageSentReceived;
			MessageMan.isDumpMessagePackUnpack = this.isDumpMessagePackUnpack;
			MessageMan.isCompressMessage = this.isCompressMessage;									//Compress message, should consider with 'isCryptMessage'.
			MessageMan.isCryptMessage = this.isCryptMessage;										//Crypt message, should consider with 'isCompressMessage'.

			// Create message manager.
			if (msgMan == null) {
				msgMan = new MessageMan ();
			}
			msgMan.Dispatcher = this;		// Setup message dispatcher.

			// Register message handlers.
			switch (this.messageType) {
			case MessageType.PROTOBUF:
				this.msgMan.addMessageCallback((byte)1, 1, this.onPing, 
					ProtobufSerializerPool.getInstance().getSerializer<org.valvolix.roc.protocol.protobuf.Ping>().deserialize);
				break;
			case MessageType.THRIFT:
				this.msgMan.addMessageCallback((byte)1, 1, this.onPing, 
					ThriftSerializerPool.getInstance().getSerializer<Org.ValvoLix.Roc.Protocol.Thrift.Ping>(creator: ()=> { return new Org.ValvoLix.Roc.Protocol.Thrift.Ping(); }).deserialize);
				break;
			}

			this.lastWriteTime = Time.realtimeSinceStartup;
		}

		protected bool onPing(byte majorId, int minorId, object msg) {
			this.sendPong();
			return true;
		}

		protected void sendPong() {
			MessagePackage msgPackage = null;
			switch (this.messageType) {
			case MessageType.PROTOBUF:
				msgPackage = this.buildPongProtobuf();
				break;
			case MessageType.THRIFT:
				msgPackage = this.buildPongThrift();
				break;
			default:
				break;
			}

			List<NetPackage.MessageBlock> msgList = new List<NetPackage.MessageBlock>();
			NetPackage.MessageBlock msgBlock = new NetPackage.MessageBlock();
			msgBlock.flag = 0;
			msgBlock.magicNumber = -1;
			msgBlock.msgPackage = msgPackage;
			msgList.Add(msgBlock);
			
			NetPackage netPackage = new NetPackage((byte)(NetPackage.HAS_OUTPUT_MAGIC_NUMBER | 
				((this.userSession == null) ? 0 : NetPackage.HAS_USER_SESSION) | NetPackage.HAS_MESSAGE_LIST), userSession, this.msgMan.getInputMagicNumber(), msgList);
			
			lock(this.sendList) {
				if (this.sendList.Count > 0) {
					this.sendList.Enqueue(netPackage);
				} else {
					this.sendNetPackage(netPackage);
				}
			}

			this.msgMan.msgPackagePool.release(msgPackage);
#if DEBUG_SOCKET_MESSAGE_DISPATCHER
			if (this.isDumpMessageSentReceived) {
				Debug.Log(string.Format("Send message [{0}|{1}, {2} - {3}bytes].", msgBlock.magicNumber, msgBlock.msgPackage.majorId, msgBlock.msgPackage.minorId, msgBlock.msgPackage.length));
			}
#endif
		}

		protected void FixedUpdate() {
			if (this.useFixedUpdate) {
				this.updateImpl();
			}
		}
		
		protected void Update() {
			if (!this.useFixedUpdate) {
				this.updateImpl();
			}
		}
		
		protected void updateImpl() {
			if (this.socket != null && this.socket.Connected && Time.realtimeSinceStartup - this.lastWriteTime > this.idleTime / 2f) {
				this.sendPong();
			}

			lock(this.receiveList) {
				if (this.receiveList.Count > 0) {
					this.networkFaultCounter = 0;	// Reset.
				}
				while (this.receiveList.Count > 0) {
					NetPackage netPackage = this.receiveList.Dequeue();
					if ((netPackage.flag & NetPackage.HAS_OUTPUT_MAGIC_NUMBER) != 0) {
						this.msgMan.setOutputMagicNumber(netPackage.outputMagicNumber);
					}
					if ((netPackage.flag & NetPackage.HAS_MESSAGE_LIST) != 0) {
						foreach (var msgBlock in netPackage.messageList) {
							long magicNumber = -1;
							if ((msgBlock.flag & 0x01) != 0) {
								magicNumber = msgBlock.magicNumber;
							}
							if ((msgBlock.flag & 0x01) == 0 || magicNumber > this.msgMan.getInputMagicNumber()) {
#if DEBUG_SOCKET_MESSAGE_DISPATCHER
								if (this.isDumpMessageSentReceived) {
									Debug.Log(string.Format("Receive message [{0}|{1}, {2} - {3}bytes].", magicNumber, msgBlock.msgPackage.majorId, msgBlock.msgPackage.minorId, msgBlock.msgPackage.length));
								}
#endif
								if ((msgBlock.flag & 0x01) != 0) {
									this.msgMan.setInputMagicNumber(magicNumber);
								}
								this.msgMan.receive(msgBlock.msgPackage);
							}
							this.msgMan.msgPackagePool.release(msgBlock.msgPackage);
						}
					}
				}
			}

			lock(this.lockNetworkFault) {
				if (this.networkFault) {
					if (this.working) {
						++this.networkFaultCounter;
						this.networkFault = false;
						if (this.networkFaultCounter > this.maxNetworkFaults) {
							this.errorReceiver.SendMessage("onNetworkFault", "Socket|" + this.name);
						} else {
							this.StartCoroutine(this.tryReconnect());
						}
					} else {
						this.networkFaultCounter = 0;
						this.networkFault = false;
					}
				}
			}

			this.msgMan.update();
		}

		protected void sendNetPackage(NetPackage netPackage) {
			this.lastWriteTime = Time.realtimeSinceStartup;
			if (this.socket == null || !this.socket.Connected) {
				return;
			}

			int size = 0;
			byte[] buf = null;
			if ((netPackage.flag & NetPackage.HAS_USER_SESSION) != 0) {
				size += 3;
				MemoryStream inOutStream = new MemoryStream();
				switch (this.messageType) {
				case MessageType.PROTOBUF:
					IMessageSerializer<org.valvolix.roc.protocol.protobuf.UserSession> serializer = ProtobufSerializerPool.getInstance().getSerializer<org.valvolix.roc.protocol.protobuf.UserSession>();
					serializer.serialize(inOutStream, (org.valvolix.roc.protocol.protobuf.UserSession)this.userSession);
					break;
				case MessageType.THRIFT:
					IMessageSerializer<Org.ValvoLix.Roc.Protocol.Thrift.UserSession> serializer2 = ThriftSerializerPool.getInstance().getSerializer<Org.ValvoLix.Roc.Protocol.Thrift.UserSession>(creator: ()=> { return new Org.ValvoLix.Roc.Protocol.Thrift.UserSession(); });
					serializer2.serialize(inOutStream, (Org.ValvoLix.Roc.Protocol.Thrift.UserSession)this.userSession);
					break;
				default:
					break;
				}
				buf = inOutStream.ToArray();
				inOutStream.Dispose();
				size += buf.Length;
			}
			if ((netPackage.flag & NetPackage.HAS_OUTPUT_MAGIC_NUMBER) != 0) {
				size += 8;
			}
			foreach (var msgBlock in netPackage.messageList) {
				size += 1;
				if ((msgBlock.flag & 0x01) != 0) {
					size += 8;
				}
				size = size + 5 + 4 + msgBlock.msgPackage.length;
			}

			MemoryStream ioStream = new MemoryStream(4 + size);
			byte[] tmp;
			ioStream.WriteByte(netPackage.flag);
			tmp = BitConverter.GetBytes(size);
			if (BitConverter.IsLittleEndian) {
				Array.Reverse(tmp);
			}
			ioStream.Write(tmp, 1, 3);
			if ((netPackage.flag & NetPackage.HAS_USER_SESSION) != 0 && buf != null) {
				tmp = BitConverter.GetBytes(buf.Length);
				if (BitConverter.IsLittleEndian) {
					Array.Reverse(tmp);
				}
				ioStream.Write(tmp, 1, 3);
				ioStream.Write(buf, 0, buf.Length);
			}
			if ((netPackage.flag & NetPackage.HAS_OUTPUT_MAGIC_NUMBER) != 0) {
				tmp = BitConverter.GetBytes(this.msgMan.getInputMagicNumber());
				if (BitConverter.IsLittleEndian) {
					Array.Reverse(tmp);
				}
				ioStream.Write(tmp, 0, tmp.Length);
			}
			foreach (var msgBlock in netPackage.messageList) {
				ioStream.WriteByte(msgBlock.flag);
				if ((msgBlock.flag & 0x01) != 0) {
					tmp = BitConverter.GetBytes(msgBlock.magicNumber);
					if (BitConverter.IsLittleEndian) {
						Array.Reverse(tmp);
					}
					ioStream.Write(tmp, 0, tmp.Length);
				}
				this.msgMan.build(msgBlock.msgPackage, ref ioStream);
			}

			this.socket.BeginSend(ioStream.GetBuffer(), 0, ioStream.Capacity, SocketFlags.None, new AsyncCallback(this.callbackSend), null);
			ioStream.Dispose();
		}

		protected void receiveNetPackage(StateObject stateObj) {
			if (this.socket == null || !this.socket.Connected) {
				return;
			}

			stateObj.owner = this.socket;
			this.socket.BeginReceive(stateObj.buf, stateObj.curPos, StateObject.SIZE_OF_BUFFER - stateObj.curPos, SocketFlags.None, new AsyncCallback(this.callbackReceive), stateObj);
		}
		
		protected void callbackSend(IAsyncResult ar) {
			try {
				int size = this.socket.EndSend(ar);
				if (size == 0) {
					throw new SocketException(10101);
				}
				
				lock(this.sendList) {
					if (this.sendList.Count > 0) {
						NetPackage netPackage = this.sendList.Dequeue();	// Dequeue head element from list.
						this.sendNetPackage(netPackage);
					}
				}
			} catch (Exception e) {
				try {
					this.socket.Shutdown(SocketShutdown.Both);
					this.socket.Close();
					this.socket = null;
				} catch (Exception) {
				}
				lock (this.lockNetworkFault) {
					this.networkFault = true;
				}
				Debug.LogError("Send exception: " + e);
			}
		}
		
		// Parse a NetPackage instance from a stream.
		protected void callbackReceive(IAsyncResult ar) {
			try {
				StateObject stateObj = ar.AsyncState as StateObject;
				
				if (this.socket == null || stateObj.owner != this.socket) {
					this.stateObjPool.release(stateObj);
					return;
				}
				
				int size = stateObj.owner.EndReceive(ar);
				if (size == 0) {
					this.stateObjPool.release(stateObj);
					throw new SocketException(10101);
				}
				
				// Add to current buffer position.
				stateObj.curPos += size;
				stateObj.receiveFlagAndSize();
				
				// Parse packages from buffer.
				while (stateObj.dataSize != 0 && stateObj.curPos >= 4 + stateObj.dataSize) {
					byte flag = stateObj.buf[0];
					int length = stateObj.dataSize;
					
					MemoryStream inputStream = new MemoryStream(stateObj.buf, 4, length, false);	// From index 4 to length buffer in.
					
					long outMagicNumber = -1;		// Every package header will sent first.
					if ((flag & NetPackage.HAS_OUTPUT_MAGIC_NUMBER) != 0) {
						byte[] number = new byte[8];
						inputStream.Read(number, 0, 8);
						if (BitConverter.IsLittleEndian) {
							Array.Reverse(number);
						}
						outMagicNumber = BitConverter.ToInt64(number, 0);
					}
					
					List<NetPackage.MessageBlock> msgList = null;
					if ((flag & NetPackage.HAS_MESSAGE_LIST) != 0) {
						msgList = new List<NetPackage.MessageBlock>();
						while (inputStream.Position < inputStream.Length) {
							NetPackage.MessageBlock msgBlock = new NetPackage.MessageBlock();
							msgBlock.flag = (byte)inputStream.ReadByte();
							
							long magicNumber = -1;
							if ((msgBlock.flag & 0x01) != 0) {
								byte[] number = new byte[8];
								inputStream.Read(number, 0, 8);
								if (BitConverter.IsLittleEndian) {
									Array.Reverse(number);
								}
								magicNumber = BitConverter.ToInt64(number, 0);
							}
							msgBlock.magicNumber = magicNumber;
							
							msgBlock.msgPackage = this.msgMan.parse(ref inputStream);
							msgList.Add(msgBlock);
						}
					}
					
					NetPackage netPackage = new NetPackage(flag, null, outMagicNumber, msgList);
					lock(this.receiveList) {
						this.receiveList.Enqueue(netPackage);						// Add to receive list.
					}
					
					// Adjust buffer and buffer position.
					StateObject nextState = this.stateObjPool.acquire();
					if (stateObj.curPos > 4 + length) {
						Array.Copy(stateObj.buf, 4 + length, nextState.buf, 0, stateObj.curPos - (4 + length));
						nextState.curPos = stateObj.curPos - (4 + length);
						nextState.receiveFlagAndSize();
					}
					this.stateObjPool.release(stateObj);
					stateObj = nextState;
					inputStream.Dispose();
				}
				
				// A package must fit into the receive buffer.
				if (stateObj.dataSize > StateObject.SIZE_OF_BUFFER - 4) {
					int dataSize = stateObj.dataSize;
					this.stateObjPool.release(stateObj);
					throw new InvalidDataException(string.Format("Package size {0} exceeds receive buffer.", dataSize));
				}
				
				this.receiveNetPackage(stateObj);
			} catch (Exception e) {
				try {
					this.socket.Shutdown(SocketShutdown.Both);
					this.socket.Close();
					this.socket = null;
				} catch (Exception) {
				}
				lock (this.lockNetworkFault) {
					this.networkFault = true;
				}
				Debug.LogError("Receive exception: " + e);
			}
		}

		/// <summary>
		/// A simple and trivial implementation to convert host name to IP address, it's better to 
		/// apply more reliable solution.
		/// </summary>
		/// <returns>The host address.</returns>
		/// <param name="hostname">Hostname.</param>
		protected IPAddress[] getIPAddress(string hostname) {
			const string pattern = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";
			bool isIPAddress = System.Text.RegularExpressions.Regex.IsMatch(hostname, pattern);
			IPAddress[] ipAddressArray;
			if (isIPAddress) {
				try {
					ipAddressArray = new IPAddress[] { IPAddress.Parse(hostname) };
				} catch (Exception e) {
					Debug.LogError("Get host address from IP failed! Exception: " + e);
					ipAddressArray = null;
				}
			} else {
				IPHostEntry hostEntry = null;
				try {
					hostEntry = Dns.GetHostEntry(hostname);
					ipAddressArray = hostEntry.AddressList;
				} catch (Exception e) {
					Debug.LogError("Get host address from DNS failed! Exception: " + e);
					ipAddressArray = null;
				}
			}

			return ipAddressArray;
		}

		protected IEnumerator tryReconnect() {
			if (!this.reconnectImpl()) {
				// Block avoid retry too much times per second.
				yield return new WaitForSeconds(3f);

				// Retry failed.
				this.errorReceiver.SendMessage("onEndReconnect", "Socket|" + this.name + "|false", SendMessageOptions.DontRequireReceiver);
				this.networkFault = true;
			} else {
				this.errorReceiver.SendMessage("onEndReconnect", "Socket|" + this.name + "|true", SendMessageOptions.DontRequireReceiver);
				this.resendOutputMessage();
			}
		}

		protected void resendOutputMessage() {
			// Resend.
			foreach (var NO in this.msgMan.OuputMessageDeque) {
				this.dispatch(NO);
			}
		}

		/// <returns><c>true</c>, if login was begined, <c>false</c> otherwise.</returns>
		/// <param name="hostname">Hostname.</param>
		/// <param name="port">Port.</param>
		/// <param name="username">Username.</param>
		/// <param name="data">Data.</param>
		/// <param name="zone">Zone.</param>
		public bool beginLogin(string hostname, ushort port, string username, string data, string zone) {
			// Load policy file.
			try {
				if (!Security.PrefetchSocketPolicy(hostname, 443)) {
					Debug.LogWarning(string.Format("PrefetchSocketPolicy {0}:{1} failed!", hostname, 443));
				}
			} catch (Exception) {
				// Nothing.
			}

			// Get real IP address.
			this.remoteAddressArray = this.getIPAddress(hostname);
			if (this.remoteAddressArray == null) {
				return false;
			}
			
			// Prepare socket object.
			this.socket = new Socket(this.remoteAddressArray[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			this.connectDone.Reset();
			// Connect asynchronous.
			try {
				this.socket.ReceiveTimeout = this.socketReceiveTimeout;
				this.socket.SendTimeout = this.socketSendTimeout;
				this.socket.BeginConnect(this.remoteAddressArray, port, new AsyncCallback(ar => {
					Socket currentSocket = (Socket)ar.AsyncState;
					try {
						currentSocket.EndConnect(ar);
					} catch (Exception ex) {
						Debug.LogError("Connect exception: " + ex);
					} finally {
						this.connectDone.Set();
					}
				}), this.socket);
				this.connectDone.WaitOne();
				
				// Receive first packages from server.
				StateObject stateObj = this.stateObjPool.acquire();
				this.receiveNetPackage(stateObj);
				
				// Build first package as login request.
				MessagePackage loginRequestMsgPackage = null;
				switch (this.messageType) {
				case MessageType.PROTOBUF:
					loginRequestMsgPackage = this.buildLoginRequestProtobuf(username, data, zone);
					break;
				case MessageType.THRIFT:
					loginRequestMsgPackage = this.buildLoginRequestThrift(username, data, zone);
					break;
				default:
					break;
				}
				int length = 5 + 4 + 1 + loginRequestMsgPackage.length;
				MemoryStream ioStream = new MemoryStream(4 + length);
				byte[] tmp;
				ioStream.WriteByte(NetPackage.HAS_MESSAGE_LIST);		// @Peer: 0X02.
				tmp = BitConverter.GetBytes(length);
				if (BitConverter.IsLittleEndian) {
					Array.Reverse(tmp);
				}
				ioStream.Write(tmp, 1, 3);
				ioStream.WriteByte(0);	// flag: has magic number or not.
				this.msgMan.build(loginRequestMsgPackage, ref ioStream);
				
				this.msgMan.msgPackagePool.release(loginRequestMsgPackage);

				// Send asynchronous.
				this.socket.BeginSend(ioStream.GetBuffer(), 0, ioStream.Capacity, SocketFlags.None, new AsyncCallback(this.callbackSend), null);
				ioStream.Dispose();
			} catch (Exception e) {
				Debug.LogError("Connect exception: " + e);
				this.socket.Close();
				this.socket = null;
				return false;
			}
			
			return true;
		}

		public override object login(string hostname, ushort port, string username, string data, string zone) {
			// Load policy file.
			try {
				if (!Security.PrefetchSocketPolicy(hostname, 443)) {
					Debug.LogWarning(string.Format("PrefetchSocketPolicy {0}:{1} failed!", hostname, 443));
				}
			} catch (Exception) {
				// Nothing.
			}

			// Get real IP address.
			this.remoteAddressArray = this.getIPAddress(hostname);
			if (this.remoteAddressArray == null) {
				return false;
			}
			
			int retry = 0;
			while (true) {
				// Prepare socket object.
				this.socket = new Socket(this.remoteAddressArray[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				try {
					this.socket.ReceiveTimeout = this.socketReceiveTimeout;
					this.socket.SendTimeout = this.socketSendTimeout;
					this.socket.Blocking = true;
					this.socket.Connect(this.remoteAddressArray, port);
					
					// Receive first packages from server.
					StateObject stateObj = this.stateObjPool.acquire();
					this.receiveNetPackage(stateObj);
					
					// Build first package as login request.
					MessagePackage loginRequestMsgPackage = null;
					switch (this.messageType) {
					case MessageType.PROTOBUF:
						loginRequestMsgPackage = this.buildLoginRequestProtobuf(username, data, zone);
						break;
					case MessageType.THRIFT:
						loginRequestMsgPackage = this.buildLoginRequestThrift(username, data, zone);
						break;
					default:
						break;
					}
					int length = 5 + 4 + 1 + loginRequestMsgPackage.length;
					MemoryStream ioStream = new MemoryStream(4 + length);
					byte[] tmp;
					ioStream.WriteByte(NetPackage.HAS_MESSAGE_LIST);		// @Peer: 0X02.
					tmp = BitConverter.GetBytes(length);
					if (BitConverter.IsLittleEndian) {
						Array.Reverse(tmp);
					}
					ioStream.Write(tmp, 1, 3);
					ioStream.WriteByte(0);	// flag: has magic number or not.
					this.msgMan.build(loginRequestMsgPackage, ref ioStream);
					
					this.msgMan.msgPackagePool.release(loginRequestMsgPackage);
					
					// Send asynchronous.
					this.socket.BeginSend(ioStream.GetBuffer(), 0, ioStream.Capacity, SocketFlags.None, new AsyncCallback(this.callbackSend), null);
					ioStream.Dispose();
					break;
				} catch (Exception e) {
					Debug.LogError("Connect exception: " + e);
					this.socket.Close();
					this.socket = null;
					if (++retry >= this.maxConnectRetryCount) {
						Debug.LogError("Reach max retry, give up connection.");
						return false;
					}
					Debug.LogWarning("Try to reconnect.");
					continue;
				}
			}
			
			return true;
		}
		
		public override void reconnect() {
			this.errorReceiver.SendMessage("onBeginReconnect", "Socket|" + this.name, SendMessageOptions.DontRequireReceiver);
			StartCoroutine(this.tryReconnect());
		}
		
		public override bool isConnected() {
			return this.working && this.socket != null && this.socket.Connected && this.networkFaultCounter == 0;
		}
		
		public override void start() {
			this.working = true;
		}
		
		public override void stop() {
			this.userSession = null;
			this.userId = null;
			this.hostname = null;
			this.sessionId = null;
			if (this.socket != null) {
				if (this.socket.Connected) {
					this.socket.Close();
				}
				this.socket = null;
			}
			this.working = false;
		}
		
		public override void dispatch(object obj) {
			MessageMan.MessageBlock msgBlock = obj as MessageMan.MessageBlock;
			if (msgBlock != null) {
				if (this.userSession == null && this.userId != "" && this.sessionId != "") {
					switch (this.messageType) {
					case MessageType.PROTOBUF:
						org.valvolix.roc.protocol.protobuf.UserSession _userSession = new org.valvolix.roc.protocol.protobuf.UserSession ();
						_userSession.userId = this.userId;
						_userSession.sessionId = this.sessionId;
						this.userSession = _userSession;
						break;
					case MessageType.THRIFT:
						Org.ValvoLix.Roc.Protocol.Thrift.UserSession _userSession2 = new Org.ValvoLix.Roc.Protocol.Thrift.UserSession ();
						_userSession2.UserId = this.userId;
						_userSession2.SessionId = this.sessionId;
						this.userSession = _userSession2;
						break;
					default:
						break;
					}
				}

				List<NetPackage.MessageBlock> msgList = new List<NetPackage.MessageBlock>();
				NetPackage.MessageBlock msgBlock2 = new NetPackage.MessageBlock();
				msgBlock2.flag = 0x01;
				msgBlock2.magicNumber = msgBlock.magicNumber;
				msgBlock2.msgPackage = msgBlock.msgPackage;
				msgList.Add(msgBlock2);
				NetPackage netPackage = new NetPackage((byte)(NetPackage.HAS_OUTPUT_MAGIC_NUMBER | ((this.userSession == null) ? 0 : NetPackage.HAS_USER_SESSION) | NetPackage.HAS_MESSAGE_LIST), 
					this.userSession, this.msgMan.getInputMagicNumber(), msgList);
				lock(this.sendList) {
					if (this.sendList.Count > 0) {
						this.sendList.Enqueue(netPackage);
					} else {
						this.sendNetPackage(netPackage);
					}
				}
			} else {
				Debug.LogError("Dispatch unknown message.");
			}
		}

		/// <summary>
		///  Reconnect to server.
		/// </summary>
		/// <returns><c>true</c>, if impl was reconnected, <c>false</c> otherwise.</returns>
		protected bool reconnectImpl() {
			if (this.socket != null && this.socket.Connected) {
				this.socket.Shutdown(SocketShutdown.Both);
				this.socket.Close();
				this.socket = null;
			}

			// Prepare socket object.
			this.socket = new Socket(this.remoteAddressArray[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			try {
				this.socket.Connect(this.remoteAddressArray, this.port);

				// Receive first packages from server.
				StateObject stateObj = this.stateObjPool.acquire();
				this.receiveNetPackage(stateObj);
			} catch (Exception e) {
				Debug.LogError("Connect exception: " + e);
				this.socket.Close();
				this.socket = null;
				return false;
			}

			return true;
		}

		protected MessagePackage buildPongProtobuf() {
			org.valvolix.roc.protocol.protobuf.Pong pong = new org.valvolix.roc.protocol.protobuf.Pong();
			MessagePackage msgPackage = this.msgMan.pack<org.valvolix.roc.protocol.protobuf.Pong>((byte)pong.majorId, (int)pong.minorId, pong, 
				ProtobufSerializerPool.getInstance().getSerializer<org.valvolix.roc.protocol.protobuf.Pong>());
			return msgPackage;
		}

		protected MessagePackage buildPongThrift() {
			Org.ValvoLix.Roc.Protocol.Thrift.Pong pong = new Org.ValvoLix.Roc.Protocol.Thrift.Pong();
			MessagePackage msgPackage = this.msgMan.pack<Org.ValvoLix.Roc.Protocol.Thrift.Pong>((byte)pong.MajorId, (int)pong.MinorId, pong, 
				ThriftSerializerPool.getInstance().getSerializer<Org.ValvoLix.Roc.Protocol.Thrift.Pong>(creator: ()=> { return new Org.ValvoLix.Roc.Protocol.Thrift.Pong(); }));
			return msgPackage;
		}

		protected MessagePackage buildLoginRequestProtobuf(string username, string data, string zone) {
			org.valvolix.roc.protocol.protobuf.LoginRequest loginRequest = new org.valvolix.roc.protocol.protobuf.LoginRequest();
			loginRequest.username = username;
			loginRequest.data = data;
			loginRequest.zone = zone;
			MessagePackage msgPackage = this.msgMan.pack<org.valvolix.roc.protocol.protobuf.LoginRequest>((byte)loginRequest.majorId, (int)loginRequest.minorId, loginRequest, 
				ProtobufSerializerPool.getInstance().getSerializer<org.valvolix.roc.protocol.protobuf.LoginRequest>());
			return msgPackage;
		}

		protected MessagePackage buildLoginRequestThrift(string username, string data, string zone) {
			Org.ValvoLix.Roc.Protocol.Thrift.LoginRequest loginRequest = new Org.ValvoLix.Roc.Protocol.Thrift.LoginRequest ();
			loginRequest.Username = username;
			loginRequest.Data = data;
			loginRequest.Zone = zone;
			MessagePackage msgPackage = this.msgMan.pack<Org.ValvoLix.Roc.Protocol.Thrift.LoginRequest>((byte)loginRequest.MajorId, (int)loginRequest.MinorId, loginRequest, 
				ThriftSerializerPool.getInstance().getSerializer<Org.ValvoLix.Roc.Protocol.Thrift.LoginRequest>(creator: ()=> { return new Org.ValvoLix.Roc.Protocol.Thrift.LoginRequest (); }));
			return msgPackage;
		}
		#endregion
	}
}
