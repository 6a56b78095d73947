/*
 * Op files, taken over from another program: a file that begins with a 32-bit version number,
 * followed by its data. Each version is a class of the Xra.dai namespace: dai and ajb are old
 * versions that Upgrade lifts one step each, suv, Zkw and beo are the versions that pages show.
 * OpFile.Instance is the file opened last; VersionNumber is the file itself, so a type pattern on
 * it tells the version.
 */
using System;
using System.IO;

namespace DuckGame.ALT.OpFileLib
{
	public abstract class OpFile
	{
		public static OpFile Instance { get; internal set; }

		public byte[] Data { get; protected set; }

		/// <summary>True once the file was changed since it was read.</summary>
		public bool Modified { get; internal set; }

		public OpFile VersionNumber => this;

		protected abstract int Version { get; }

		/// <summary>The file lifted by one version, or null for a version that needs no upgrade.</summary>
		public virtual OpFile Upgrade()
		{
			return null;
		}

		/// <summary>Reads a file; an unknown version gives null.</summary>
		public static OpFile Load(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			if (bytes.Length < 4)
			{
				return null;
			}
			OpFile file = BitConverter.ToInt32(bytes, 0) switch
			{
				1 => new Xra.dai.dai(),
				2 => new Xra.dai.ajb(),
				3 => new Xra.dai.suv(),
				4 => new Xra.dai.Zkw(),
				5 => new Xra.dai.beo(),
				_ => null,
			};
			if (file != null)
			{
				file.Data = bytes[4..];
			}
			return file;
		}

		public void Save(string path)
		{
			using FileStream stream = File.Create(path);
			stream.Write(BitConverter.GetBytes(Version));
			stream.Write(Data);
			Modified = false;
		}

		protected T CopyTo<T>(T next) where T : OpFile
		{
			next.Data = Data;
			next.Modified = true;
			return next;
		}
	}
}

namespace Xra.dai
{
	using DuckGame.ALT.OpFileLib;

	public sealed class dai : OpFile
	{
		protected override int Version => 1;

		public override OpFile Upgrade() => CopyTo(new ajb());
	}

	public sealed class ajb : OpFile
	{
		protected override int Version => 2;

		public override OpFile Upgrade() => CopyTo(new suv());
	}

	public sealed class suv : OpFile
	{
		protected override int Version => 3;
	}

	public sealed class Zkw : OpFile
	{
		protected override int Version => 4;
	}

	public sealed class beo : OpFile
	{
		protected override int Version => 5;
	}
}

namespace DuckGame
{
	using System.Windows.Controls;
	using DuckGame.ALT.OpFileLib;

	/// <summary>The op file the user picked: its path.</summary>
	public struct OpChoice
	{
		public string Path;
	}

	/// <summary>Shows an op file of one version; the title is its path.</summary>
	public class OpFilePage : Page
	{
		public OpFilePage(OpFile file, string path)
		{
			Title = path;
			DataContext = file;
			Content = new TextBlock { Text = path };
		}
	}

	public sealed class iqq : OpFilePage
	{
		public iqq(Xra.dai.suv file, string path) : base(file, path) { }
	}

	public sealed class rpp : OpFilePage
	{
		public rpp(Xra.dai.Zkw file, string path) : base(file, path) { }
	}

	public sealed class baz : OpFilePage
	{
		public baz(Xra.dai.beo file, string path) : base(file, path) { }
	}
}
