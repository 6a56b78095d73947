/*
 * What a geometry invalidation throws away. Geometry drops the cached geometry so it is built
 * anew; Layout only marks the work as pending because the bounds it was laid out in changed.
 */
using System;

[Flags]
public enum InvalidateFlags
{
    Geometry = 1,
    Layout = 2
}
