/*
 * Holds an integer that is either a single value or an int array. Type decides which of the two
 * backing fields Value reads and writes.
 */
using System;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
  public class FoamInt
  {

    private int m_scalar;
    private int[] m_array;

    public FoamType m_type;

    public FoamInt()
    {
    }

    public FoamType Type
    {
      get { return m_type; }
      set { m_type = value; }
    }

    public Object Value
    {
      get
      {
        if( m_type == FoamType.FoamTypeArray )
          return m_array;
        else
          return m_scalar;
      }

      // The cast here follows Type at the moment of the set, so set Type before Value. An int
      // given while Type is FoamTypeArray, or an array given otherwise, throws
      // InvalidCastException.
      set
      {
        if( m_type == FoamType.FoamTypeArray )
          m_array = (int[])value;
        else
          m_scalar = (int)value;
      }
    }

  }

}
