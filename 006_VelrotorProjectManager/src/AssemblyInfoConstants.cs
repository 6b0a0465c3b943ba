/*
 * Keeps the product name, title and full and short version strings as compile-time constants.
 */
using System;
using System.Reflection;

internal class AssemblyInfo
{
	public const string Version = "2.2.0.0";
	public const string VersionShort = "2.2";
	public const string AssemblyProduct = "Velrotor Project Manager";
	public const string AssemblyTitle = "Velrotor Project Manager";
	public const string ProductUrl = "http://www.pm-vendor.example";
}
