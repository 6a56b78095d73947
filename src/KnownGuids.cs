/*
 * KnownGuids hands out seven fixed Guid values that are set once in its static constructor.
 */
using System;

public static class KnownGuids
{
    private static Guid firstId;
    private static Guid secondId;
    private static Guid thirdId;
    private static Guid fourthId;
    private static Guid fifthId;
    private static Guid sixthId;
    private static Guid seventhId;

    /// <summary>
    /// Runs once before the class is first used; after that the getters only read the fields, and
    /// because the setters are private nothing else changes them.
    /// </summary>
    static KnownGuids()
    {
        SetFirstId(new Guid("00000000-0000-0000-0000-000000000001"));
        SetSecondId(new Guid("00000000-0000-0000-0000-000000000002"));
        SetThirdId(new Guid("00000000-0000-0000-0000-000000000003"));
        SetFourthId(new Guid("00000000-0000-0000-0000-000000000004"));
        SetFifthId(new Guid("00000000-0000-0000-0000-000000000005"));
        SetSixthId(new Guid("00000000-0000-0000-0000-000000000006"));
        SetSeventhId(new Guid("00000000-0000-0000-0000-000000000007"));
    }

    public static Guid GetFirstId() => firstId;
    private static void SetFirstId(Guid value) => firstId = value;

    public static Guid GetSecondId() => secondId;
    private static void SetSecondId(Guid value) => secondId = value;

    public static Guid GetThirdId() => thirdId;
    private static void SetThirdId(Guid value) => thirdId = value;

    public static Guid GetFourthId() => fourthId;
    private static void SetFourthId(Guid value) => fourthId = value;

    public static Guid GetFifthId() => fifthId;
    private static void SetFifthId(Guid value) => fifthId = value;

    public static Guid GetSixthId() => sixthId;
    private static void SetSixthId(Guid value) => sixthId = value;

    public static Guid GetSeventhId() => seventhId;
    private static void SetSeventhId(Guid value) => seventhId = value;
}
