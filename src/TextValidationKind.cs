/// <summary>
/// Names the formats text input can be checked against, from free text to several integer and
/// double variants.
/// </summary>
public enum TextValidationKind
{
    Common,
    Phone,
    Mail,
    Url,
    Chinese,
    Number,
    Digits,
    PInt,
    NInt,
    Int,
    NnInt,
    NpInt,
    PDouble,
    NDouble,
    Double,
    NnDouble,
    NpDouble
}
