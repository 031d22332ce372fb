/*
 * Treats two BRecIm records as equal when their CellIdx values match, hashing on CellIdx alone.
 */
using System.Collections.Generic;
using belratec.DB;

// ReSharper disable once CheckNamespace

internal class CompareCellIdx : IEqualityComparer<BRecIm>
{
	public bool Equals(BRecIm x, BRecIm y)
	{
		return x.CellIdx == y.CellIdx;
	}


	public int GetHashCode(BRecIm obj)
	{
		return obj.CellIdx.GetHashCode();
	}
}
