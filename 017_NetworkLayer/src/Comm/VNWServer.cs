/*
 * Declares the callback type that receives a notice from a VNWClient, with its notice text and
 * message, and returns a bool.
 */
using System.Net.Sockets;


using NetworkLayer.Comm;
using NetworkLayer.Stats;
using LoadResources;
using myProperties=LoadResources.Properties.NetLink.VNWServer;

namespace NetworkLayer.Comm
{
    public delegate bool NetworkNoticeHandler(VNWClient Source, string Notice, string NoticeMsg);
}
