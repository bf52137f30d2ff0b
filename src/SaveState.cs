/// <summary>
/// What SaveManager stores. Each unlock flag is 1 once its item is bought; the thruster channels
/// run from 0 to 255.
/// </summary>
public class SaveState
{
    public int Gold;

    public int YM;
    public int YS;
    public int LBM;
    public int LBS;
    public int GM;
    public int GS;
    public int BM;
    public int BS;
    public int WM;
    public int WS;
    public int BlaM;
    public int BlaS;
    public int RanM;
    public int RanS;
    public int BlueLaser;
    public int RedLaser;

    public int ShipThrusterColourR;
    public int ShipThrusterColourG;
    public int ShipThrusterColourB;
}
