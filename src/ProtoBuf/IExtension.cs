/*
 * Extension storage reached through paired calls, BeginAppend with EndAppend and BeginQuery with
 * EndQuery; EndAppend takes a commit flag.
 */
using System.IO;
namespace ProtoBuf
{
	public interface IExtension
	{
		Stream BeginAppend();
		void EndAppend(Stream stream, bool commit);
		Stream BeginQuery();
		void EndQuery(Stream stream);
		int GetLength();
	}
}
