/*
 * The kind of a FieldDefinition2 column and how its value is shown. No file names a member of
 * either; FieldDefinition2 keeps the number it is given (7 by default).
 */
public enum ColumnType
{
}

namespace App
{
    public enum ValueDisplayType
    {
    }
}
