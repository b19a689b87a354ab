// Stand-in for PUN classic's TypedLobby (only the default lobby).
public class TypedLobby
{
    public string Name = "";
}
