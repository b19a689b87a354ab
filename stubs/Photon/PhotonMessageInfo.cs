// Stand-in for PUN classic's PhotonMessageInfo (passed to OnPhotonInstantiate; the game reads nothing from it).
public struct PhotonMessageInfo
{
}
