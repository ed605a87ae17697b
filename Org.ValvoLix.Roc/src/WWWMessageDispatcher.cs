/*
 * Runs a client network dispatcher over HTTP long polling with Unity's WWW, keeping at most one
 * request outstanding. start builds the server URL and posts the first poll. Each frame,
 * updateImpl checks the pending WWW; on success it decodes the response into message packages for
 * msgMan and immediately posts the next poll. dispatch only arms a timer: once enough unscaled
 * time has passed and msgMan reports queued requests, the outstanding poll is dropped and replaced
 * by one that carries them. Repeated failures stop polling and notify errorReceiver, and stop
 * disposes the WWW and disables further polls.
 */
using UnityEngine;
using System;
using System.IO; 
using System.Collections.Generic;
using Org.ValvoLix.Roc;
using Org.ValvoLix.Roc.Protocol.Thrift;

namespace Org.ValvoLix.Roc {
    /// <summary>
    /// This class uses WWW to communicate with server.
    /// </summary>
    public class WWWMessageDispatcher : MessageDispatcher {
        /// <summary>
        /// The request timer must exceed this many unscaled seconds after dispatch arms it before a
        /// pending poll is replaced to push queued requests.
        /// </summary>
        public float requestDelayTime = 0.2f; // seconds
        /// <summary>
        /// This many consecutive counted failures stops polling; a 400 response reaches it at once.
        /// </summary>
        public int maxRequestErrors = 5; 

        protected WWW www = null;
        /// <summary>
        /// Sent big-endian as the first 8 bytes of each request and post-incremented, so the first
        /// request carries 0.
        /// </summary>
        protected long requestVersion = 0;
        /// <summary>
        /// Cleared by too many errors or by msgMan.receive returning false, and set again by start,
        /// reconnect and any successful response. While it is false, a finished request is disposed
        /// instead of being followed by a new poll.
        /// </summary>
        protected bool continueRequest = true;
        protected string serverURL;
        protected float requestTimer = 0;
        /// <summary>
        /// Set by dispatch and cleared by every longPolling call, so time accumulates only between
        /// a dispatch and the next request sent.
        /// </summary>
        protected bool requestTimerActivition = false;
        /// <summary>
        /// Reset to 0 by any successful response; isConnected reports false while it is nonzero.
        /// </summary>
        protected int requestErrorCounter = 0;  // flag to specify time to notify error receiver.
        
        //--------------------------------------------------------------------------
        #region Unity interface

        protected void Awake() {
            // Keeps the dispatcher and its pending request alive across scene loads.
            DontDestroyOnLoad(gameObject);

            // These switches are static on MessageMan, so the last dispatcher to wake sets them
            // for every MessageMan.
            MessageMan.isDumpMessageSentReceived = isDumpMessageSentReceived;
            MessageMan.isDumpMessagePackUnpack = isDumpMessagePackUnpack;
            MessageMan.isCompressMessage = isCompressMessage;
            MessageMan.isCryptMessage = isCryptMessage;
            
            if (msgMan == null) {
                msgMan = new MessageMan();
            }

            msgMan.Dispatcher = this;
        }

        protected void FixedUpdate() {
            if (useFixedUpdate) {
                updateImpl();
            }
        }

        protected void Update() {
            if (!useFixedUpdate) {
                updateImpl();
            }
        }

        protected void updateImpl() {
            // firstly, increment timer if needed
            if (requestTimerActivition) {
                // Dividing out the time scale gives real time: with timeScale 0.5 and deltaTime
                // 0.01, 0.02 seconds are added. At timeScale 0, unscaledDeltaTime avoids a
                // division by zero.
                requestTimer += Time.timeScale > 0f ? Time.deltaTime / Time.timeScale : Time.unscaledDeltaTime; 
            }

            // With no WWW (before start, after stop, or after polling has ended), neither the
            // receive branch nor the send branch runs.
            if (www!=null) {
                // second, processing received messages in this frame. 
                if (www.isDone || www.error != null) {
                #region receive
                    if (www.error != null) {
                        // A 408 leaves the error counter unchanged, a 400 jumps it to
                        // maxRequestErrors, and any other error adds one. With the default of 5,
                        // the fifth consecutive counted failure stops polling.
                        if (!www.error.StartsWith("408")) {
                            // 408 means server side disconnected.
                            if (www.error.StartsWith("400")) {
                                requestErrorCounter = maxRequestErrors;
                            }
                            else {
                                requestErrorCounter ++;
                            }
                            Debug.LogError(name + " Send request failed! " + www.error);
                        }
                        else {
                            // this is a notification of server disconnected
                        }

                        if (requestErrorCounter >= maxRequestErrors) {
                            // NOTE: when too much error happen, stop reconnect
                            continueRequest = false;
                            // The argument is "WWW|" followed by this object's name.
                            errorReceiver.SendMessage("onNetworkFault", "WWW|" + name);
                        }
                        
                        // The retry goes through longPolling, which disposes the failed WWW before
                        // posting again.
                        if (continueRequest) {
                            longPolling();
                        }
                        else {
                            www.Dispose();
                            www = null;
                        }
                    }
                    else {
                        requestErrorCounter = 0;
                        continueRequest = true;

                        // analyze received bytes
                        if (www.bytes!=null && www.bytes.Length > 0)
                        {
                            // Response layout is an 8-byte big-endian output magic number, then
                            // repeated blocks, each an 8-byte big-endian magic number followed by
                            // one message that msgMan.parse reads.
                            MemoryStream ms = new MemoryStream(www.bytes);

                            // 先读magic头
                            byte[] buf = new byte[8];
                            ms.Read(buf, 0, 8);

                            // The wire order is big-endian, so the bytes are reversed on
                            // little-endian hosts before BitConverter reads them.
                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(buf);
                            }

                            long outMagicNumber = BitConverter.ToInt64(buf, 0); // first magic number is for output use
                            msgMan.setOutputMagicNumber(outMagicNumber);

                            // 解析每个消息块
                            while (ms.Position < ms.Length)
                            {
                                // Read magic number
                                ms.Read(buf, 0, 8);

                                if (BitConverter.IsLittleEndian)
                                {
                                    Array.Reverse(buf);
                                }

                                // Every block is parsed before the magic check, even one that will
                                // be skipped, because parsing is what moves ms to the next block.
                                long magicNumber = BitConverter.ToInt64(buf, 0);

                                // parse once
                                MessagePackage msgPackage = msgMan.parse(ref ms);

                                // Only blocks newer than the last accepted magic number are
                                // delivered, which drops repeats: with input magic 7, blocks 7 and
                                // 8 deliver only 8 and leave the input magic at 8.
                                if (magicNumber > msgMan.getInputMagicNumber())
                                {
                                    if (isDumpMessageSentReceived)
                                    {
                                        Debug.Log(string.Format("Receive message [{0}|{1}, {2} - {3}bytes].",
                                                        magicNumber, msgPackage.majorId, msgPackage.minorId, msgPackage.length));
                                    }

                                    msgMan.setInputMagicNumber(magicNumber);

                                    // Because of short-circuiting, once any receive returns false,
                                    // later blocks in this response still advance the input magic
                                    // number but are no longer passed to receive, and polling
                                    // stops after this response.
                                    continueRequest = continueRequest && msgMan.receive(msgPackage);
                                }

                                // release resource anyway, whether processed or not
                                msgMan.msgPackagePool.release(msgPackage);
                            }

                            ms.Dispose();
                        }
                        
                        // The only way to trigger long-polling technique is receiving server messages.
                        if (continueRequest) {
                            longPolling();
                        }
                        else {
                            www.Dispose();
                            www = null;
                        }
                    }
                #endregion receive
                }
            #region send
                else if (requestTimer > requestDelayTime && msgMan.hasRequest()) {
                    // If message dispatcher is waiting for a response and have enough time passed by
                    // comet will be released, request whatever
                    if (continueRequest) {
                        // This branch runs only while the poll is still pending, so longPolling
                        // abandons the outstanding WWW and posts a new one.
                        longPolling();
                    }

                    // Restarting at 0 means the next forced send needs another full
                    // requestDelayTime of armed time.
                    requestTimer = 0;
                }
            #endregion send
            }

            msgMan.update();
        }
        #endregion Unity interface
        //--------------------------------------------------------------------------
        #region internal

        // Request server
        protected void longPolling() {
            // This does nothing unless start has set working and both serverURL and sessionId are
            // non-empty. It never reads continueRequest; its callers check that flag.
            if (working && serverURL != "" && sessionId != "") {
                // NOTE: WWW object would not be recycle when www destruct.
                //      so, release it manually now
                if (www != null) {
                    www.Dispose();
                    www = null;
                }

                // pack data
                MemoryStream ms = new MemoryStream();

                // First 8 bytes of each frame is magic number
                byte[] buf = BitConverter.GetBytes(requestVersion ++);
                if (BitConverter.IsLittleEndian) {
                    Array.Reverse(buf);
                }
                ms.Write(buf, 0, buf.Length);

                // fill request data
                msgMan.fillRequest(ref ms);

                // NOTE : this message serialization is a low-level way because of 
                //      lacking of Dictionary<> support in WWWForm

                WWWForm form = new WWWForm();
                form.AddField("action", "game_request");
                form.AddField("user_id", userId);
                form.AddField("session_id", sessionId);
                // -!-NOTE: don't use "data" as key, "data" is taken as a value in WWWForm
                form.AddBinaryData("message", ms.ToArray(), null, "application/octet-stream");

                // Creating the WWW starts the request, and the next updateImpl frames pick up its
                // completion. The timer is disarmed because a request has just gone out.
                www = new WWW(serverURL, form);
                requestTimerActivition = false;

                ms.Dispose();
            }
        }

        protected void activiteRequestTimer(bool activition) {
            requestTimerActivition = activition;
        }
        #endregion internal

        //---------------------------------------------------------------------
        #region override
        public override object login(string hostname, ushort port, string username, string data, string zone) {
            MessagePackage loginPackage = null;
            switch (messageType) { 
                case MessageType.PROTOBUF: 
                    loginPackage = buildLoginRequestProtobuf(username, data, zone);
                    break;
                case MessageType.THRIFT:
                    loginPackage = buildLoginRequestThrift(username, data, zone);
                    break;
            }

            WWWForm form = new WWWForm();
            // Only the first curSize bytes are copied, since buf can be longer, and they are
            // copied before the package goes back to the pool for reuse.
            byte[] bytes = new byte[loginPackage.curSize];
            Array.Copy(loginPackage.buf, bytes, loginPackage.curSize);
            msgMan.msgPackagePool.release(loginPackage);

            form.AddBinaryData("message", bytes, null, "application/octet-stream");

            // The login WWW is returned for the caller to poll and is not stored in www, so
            // updateImpl never processes it.
            return new WWW("http://" + hostname + ":" + port + "/login", form);
        }

        /// <summary>
        /// In WWW Dispatcher, reconnecting behavior is to request server. Request server is fake Transport layer.
        /// </summary>
        public override void reconnect() {
            // longPolling runs before continueRequest is reset and does not read that flag, so
            // this request goes out regardless. The reset lets later responses keep polling.
            longPolling();
            continueRequest = true;
        }

        /// <summary>
        /// Actually it must be called. WWWMessageDispatcher is a simulation of transportation layer.
        /// When WWW request is error, WWWMessageDispatcher is thought to be disonnected with server.
        /// </summary>
        public override bool isConnected() {
            // Any counted error since the last success makes this false, even while retries
            // continue.
            return working && continueRequest && (requestErrorCounter == 0);
        }

        /// <summary>
        /// start a netowrk job
        /// NOTE: call it to spawn a www process.
        /// </summary>
        public override void start() {
            working = true;
            continueRequest = true; // Reset this flag to trigger longPolling
            if (hostname != "" && port != 0) {
                serverURL = "http://" + hostname + ":" + port + "/";
            }
            else {
                serverURL = "";
            }

            longPolling();
        }

        /// <summary>
        /// It is important to dispose www
        /// </summary>
        public override void stop() {
            if (www != null) {
                www.Dispose();
                www = null;
            }

            // Once working is false, longPolling sends nothing until start runs again.
            working = false;
        }

        // to trigger a send process
        public override void dispatch(object obj) {
            // The object is not used; this only arms the timer that lets updateImpl force a send
            // once requestDelayTime has passed.
            activiteRequestTimer(true);
        }
        #endregion override

        //--------------------------------------------------------------------------
        #region internal
        protected MessagePackage buildLoginRequestProtobuf(string username, string data, string zone) {
            org.valvolix.roc.protocol.protobuf.LoginRequest request = new org.valvolix.roc.protocol.protobuf.LoginRequest();
            request.username = username;
            request.data = data;
            request.zone = zone;

            // A null TypeModel makes the pool's serializer fall back to
            // ProtobufUtility.RocSerializer, unless LoginRequest was cached earlier with another
            // model.
            MessagePackage package = msgMan.pack((byte)(int)request.majorId, (int)request.minorId, request, 
                                                    ProtobufSerializerPool.getInstance().getSerializer<org.valvolix.roc.protocol.protobuf.LoginRequest>(null));

            return package;
        }

        protected MessagePackage buildLoginRequestThrift(string username, string data, string zone) {
            LoginRequest request = new LoginRequest();
            request.Username = username;
            request.Data = data;
            request.Zone = zone;

            // The creator lambda is used only if LoginRequest has no cached Thrift serializer yet.
            MessagePackage package = msgMan.pack((byte)(int)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer(()=>{return new LoginRequest();}));

            return package;
        }
        #endregion internal
    }
}
