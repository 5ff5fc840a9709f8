/*
 * Carries one outgoing chat message's channel, recipient, type, text and voice data.
 */
using System;

public class ChatSendVO
{
    public int channel;
    public Int64 roleid;
    public int chatType;
    public int voiceLen;
    public string wcontent;
    public Byte[] vcontent = null;

    public ChatSendVO()
    {
    }
}
