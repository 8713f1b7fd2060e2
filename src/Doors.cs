/// <summary>
/// A car's door pair, as the trains and DoorsController name it: the sliding leaves of DoorsFix
/// (state 0 closed to 1 open, Open, Close).
/// </summary>
public class Doors : DoorsFix
{
}
