using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Web.ContentServices.Migrations
{
    [DbContext(typeof(TargetsContext))]
    [Migration("20261002175828_Index_SnapshotBaseline")]
    partial class Index_SnapshotBaseline
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "10.0.12");

            modelBuilder.Entity("Web.ContentServices.Index", b =>
                {
                    b.Property<string>("Guid")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("DateModified")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ElasticsearchLinked")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("MainIndex")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Project")
                        .HasColumnType("TEXT");

                    b.Property<bool>("TargetLinked")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TargetName")
                        .HasColumnType("TEXT");

                    b.HasKey("Guid");

                    b.ToTable("Index");
                });
#pragma warning restore 612, 618
        }
    }
}
