// Stand-in for PUN classic's PunRPC attribute (marks the methods PhotonView.RPC may call).
using System;

public class PunRPC : Attribute
{
}
