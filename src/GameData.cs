/// <summary>
/// Plain holder of integer counters, two volume floats and two flags, with no Unity dependency; the
/// constructor starts every integer at zero, both flags false and both volumes at 1.
/// </summary>
public class GameData
{
    public int money;
    public int bestScore;
    public int difficulty;
    public int timeOfDay;

    public int power;
    public int handling;
    public int braking;
    public int durability;
    public int boughtPower;
    public int boughtHandling;
    public int boughtBraking;
    public int boughtDurability;

    public float volume;
    public float musicVolume;

    public bool sigmaMode;

    public int language;

    public bool tutorialed;

    public GameData()
    {
        money = 0;
        bestScore = 0;
        difficulty = 0;
        timeOfDay = 0;
        power = 0;
        handling = 0;
        braking = 0;
        durability = 0;
        boughtPower = 0;
        boughtHandling = 0;
        boughtBraking = 0;
        boughtDurability = 0;
        // Unlike the other fields, the volumes start at 1 rather than their default of 0.
        volume = 1f;
        musicVolume = 1f;
        sigmaMode = false;
        language = 0;
        tutorialed = false;
    }
}
