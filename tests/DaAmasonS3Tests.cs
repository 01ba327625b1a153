/*
 * Puts two texts into a new bucket with a random name and checks that the listing holds exactly
 * their keys, that each key reads back its own text, and that an unknown key makes GetFromBucket
 * return false.
 */
using System;
using System.Linq;
using DataAccess;
using Xunit;

public class DaAmasonS3Tests
{
    [Fact]
    public void BucketKeepsTextsUnderTheirKeys()
    {
        var s3 = new DaAmasonS3();
        string bucket = "bucket" + Guid.NewGuid().ToString("N");
        s3.CreateBucketToS3(bucket);
        Assert.True(s3.PutToBucket(bucket, "a.txt", "first"));
        Assert.True(s3.PutToBucket(bucket, "b.txt", "second"));

        // Keys are sorted before the comparison, so the order ListBucket returns them in does not
        // matter.
        Assert.Equal(new[] { "a.txt", "b.txt" }, s3.ListBucket(bucket).Entries.Select(e => e.Key).OrderBy(k => k));
        Assert.True(s3.GetFromBucket(bucket, "a.txt", out string data));
        Assert.Equal("first", data);
        Assert.True(s3.GetFromBucket(bucket, "b.txt", out data));
        Assert.Equal("second", data);
        Assert.False(s3.GetFromBucket(bucket, "never.txt", out data));
    }
}
