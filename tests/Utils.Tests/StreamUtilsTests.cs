/*
 * Checks that CopyStream copies a source from its current position to its end, appending after
 * bytes already in the destination.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Utils.Tests
{
    public class StreamUtilsTests
    {
        [Fact]
        public void CopyStream_CopiesFromPositionOnOverSeveralReads()
        {
            byte[] data = new byte[100000];
            // Seed 1 gives the same 100000 bytes on every run.
            new Random(1).NextBytes(data);
            MemoryStream source = new MemoryStream(data);
            source.Position = 5;
            MemoryStream destination = new MemoryStream();
            destination.Write(new byte[] { 9, 9 }, 0, 2);

            StreamUtils.CopyStream(source, destination);

            Assert.Equal(new byte[] { 9, 9 }.Concat(data.Skip(5)), destination.ToArray());
            Assert.Equal(data.Length, source.Position);
            // The destination must still be open after the copy.
            Assert.True(destination.CanWrite);
        }
    }
}
