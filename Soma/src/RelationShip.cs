/// <summary>
/// One related solution: its code and the letters of the pieces that differ from this one.
/// </summary>
public class RelationShip
{
    public string code;
    public string relation;

    public RelationShip(string code, string relation)
    {
        this.code = code;
        this.relation = relation;
    }
}
