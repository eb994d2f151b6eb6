/*
 * Declares a two-value enum naming Access database file generations.
 */
using System.Data.OleDb;


namespace Hippo.Data
{
    public enum AccessVersion { Access2003Before, Access2007 };
}
