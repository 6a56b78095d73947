/*
 * The ids of the messages that are shown once (ConverterLoaders.TryGetGuidValueAsync keeps the ids
 * of those already answered in the user's settings, so these values must never change).
 */
using System;

public static class ClassIdentifiers
{
    public static readonly Guid GuidSecond = new Guid("5d0b7c2e-2f7a-4c55-9a43-0c6a4f1e8b02");

    public static readonly Guid GuidThird = new Guid("5d0b7c2e-2f7a-4c55-9a43-0c6a4f1e8b03");

    public static readonly Guid GuidFourth = new Guid("5d0b7c2e-2f7a-4c55-9a43-0c6a4f1e8b04");

    public static readonly Guid GuidSixth = new Guid("5d0b7c2e-2f7a-4c55-9a43-0c6a4f1e8b06");
}
