/*
 * Declares an empty marker attribute with no members or usage restrictions of its own.
 */
using System;

class EditorCallAttribute : Attribute
{   
}
