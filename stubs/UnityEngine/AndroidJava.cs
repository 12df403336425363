// Stand-in for the game's Java activity (sign-in, real-time rooms, billing, ads, analytics), a host
// service, and for the engine's AndroidJavaObject/AndroidJavaClass bridge that reaches it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        // Only UnityPlayer.currentActivity exists (null while the host has set no activity); any other class or field is missing.
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // Any other class or field gives null here, where Unity's GetStatic throws for a
            // missing field; the activity object has a null class name, which is what lets Invoke
            // reach AndroidActivity.
            object value = className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && AndroidActivity.current != null ? new AndroidJavaObject(null) : null;
            return (FieldType)value;
        }

        object Invoke(string methodName, object[] args)
        {
            MethodInfo method = className == null ? typeof(AndroidActivity).GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
            // A missing method throws MissingMethodException here, where Unity throws an
            // AndroidJavaException; a Call on an AndroidJavaClass always ends here, since its
            // class name is not null.
            if (method == null)
                throw new MissingMethodException("java.lang.NoSuchMethodError: " + methodName);
            return method.Invoke(AndroidActivity.current, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // The activity: records every call, answers from state the host sets, calls the game back by UnitySendMessage.
    public class AndroidActivity
    {
        public static AndroidActivity current = new AndroidActivity();
        public static void Reset() { current = new AndroidActivity(); }

        public List<string> calls = new List<string>();
        public bool signedIn, signInSucceeds, hasInvitation;
        public string myId, hostId, invitationName;
        public List<string> participantIds = new List<string>(), participantNames = new List<string>();
        public float leftTime;
        public int number;
        public List<(string text, string to, bool reliable)> outbox = new List<(string text, string to, bool reliable)>();

        /// <summary>
        /// The message is delivered at once, inside the Java call, through SendMessage; Unity's
        /// UnitySendMessage queues it for the main thread, so in the game it arrives after the call
        /// returns. A missing or inactive object gets nothing.
        /// </summary>
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null)
                target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        }

        void Log(string name, params object[] args) { calls.Add(name + "(" + string.Join(",", args) + ")"); }
        T Reply<T>(T result, string name, params object[] args) { Log(name, args); return result; }

        public void InitDefault() => Log("InitDefault");
        public void SaveFile(string content, string type) => Log("SaveFile", content, type);
        public void flurrySend(string s) => Log("flurrySend", s);
        public void internalShowTotal(string s) => Log("internalShowTotal", s);
        public void interalShowFullScreen() => Log("interalShowFullScreen");
        public void internalHideFullScreen() => Log("internalHideFullScreen");
        public void internalHideFakeLoading() => Log("internalHideFakeLoading");
        public void internalShowFeatureView(int pos) => Log("internalShowFeatureView", pos);
        public void internalHideFeatureView() => Log("internalHideFeatureView");
        public void internalShowFeatureIconView() => Log("internalShowFeatureIconView");
        public void internalHideFeatureIconView() => Log("internalHideFeatureIconView");
        public void internalMoreGames() => Log("internalMoreGames");
        public void internalDirectToMarket() => Log("internalDirectToMarket");
        public float internalGetLeftTime() => Reply(leftTime, "internalGetLeftTime");
        public void internalStartBilling() => Log("internalStartBilling");
        public void internalEndBilling() => Log("internalEndBilling");
        // Billing always answers unpaid: no success callback is ever sent.
        public void purchase(int id) => Log("purchase", id);

        public int signIn()
        {
            Log("signIn");
            if (signInSucceeds)
            {
                signedIn = true;
                UnitySendMessage("AndroidManger", "succeedSignIn", "");
            }
            return signedIn ? 1 : 0;
        }

        public void signOut()
        {
            Log("signOut");
            signedIn = false;
            UnitySendMessage("AndroidManger", "onSignOutComplete", "");
        }

        public bool ismSignedIn() => Reply(signedIn, "ismSignedIn");
        public bool isHaveInvitation() => Reply(hasInvitation, "isHaveInvitation");
        public string getInvitationName() => Reply(invitationName, "getInvitationName");
        public void launchInvitationInbox() => Log("launchInvitationInbox");
        public void leaveRoom() => Log("leaveRoom");
        public string getCurrRoomMyID() => Reply(myId, "getCurrRoomMyID");
        public string getCurrRoomParticipantHostId() => Reply(hostId, "getCurrRoomParticipantHostId");
        public string getCurrRoomParticipantId(int i) => Reply(participantIds[i], "getCurrRoomParticipantId", i);
        public string getCurrRoomParticipantName(int i) => Reply(participantNames[i], "getCurrRoomParticipantName", i);
        public int getNumber() => Reply(number, "getNumber");

        // Returns the message's token (its place in the outbox), as the real send returns a token id.
        public int sendReliableRealTimeMessage(string text, string to)
        {
            Log("sendReliableRealTimeMessage", text, to);
            outbox.Add((text, to, true));
            return outbox.Count - 1;
        }

        public void sendReliableRealTimeMessageToAll(string text)
        {
            Log("sendReliableRealTimeMessageToAll", text);
            outbox.Add((text, null, true));
        }

        public void sendUnreliableRealTimeMessage(string text, string to)
        {
            Log("sendUnreliableRealTimeMessage", text, to);
            outbox.Add((text, to, false));
        }
    }
}
