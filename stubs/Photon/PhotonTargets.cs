// Stand-in for PUN classic's PhotonTargets (the game only sends to All).
public enum PhotonTargets
{
    All
}
