// The kinds of creatures (nothing tells them apart yet)
public enum CreatureSpecies
{
}
