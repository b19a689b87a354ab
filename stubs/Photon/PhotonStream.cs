// Stand-in for PUN classic's PhotonStream (a plain queue; a lone client never serializes views).
using System.Collections.Generic;

public class PhotonStream
{
    private readonly bool write;
    private readonly Queue<object> data = new Queue<object>();

    public PhotonStream(bool write, object[] incomingData)
    {
        this.write = write;
        if (incomingData != null)
        {
            foreach (object value in incomingData)
            {
                data.Enqueue(value);
            }
        }
    }

    public bool isWriting
    {
        get { return write; }
    }

    public void SendNext(object obj)
    {
        data.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return data.Dequeue();
    }
}
