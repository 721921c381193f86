/*
 * Adds two boolean flag columns, ElasticsearchLinked and TargetLinked, to the Index table and can
 * remove them again. Up adds both as non-nullable with default false, so rows already present get
 * false instead of breaking the NOT NULL rule. Down drops the same two columns. BuildTargetModel
 * records the entity shape after this step, which now includes both flags.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Web.ContentServices.Migrations
{
    /// <summary>
    /// These attributes bind this step to TargetsContext and give it its id. EF Core orders
    /// migrations by id, so this one runs after Targets_InitialCreate, whose id sorts earlier.
    /// </summary>
    [DbContext(typeof(TargetsContext))]
    [Migration("20180303015011_Index_LinkedProperties")]
    public class Index_LinkedProperties : Migration
    {
        /// <summary>
        /// Builds the migration.
        /// </summary>
        /// <param name="migrationBuilder">The migration builder.</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Add ElastichSearchLinked Property
            migrationBuilder.AddColumn<bool>(
                name: "ElasticsearchLinked",
                table: "Index",
                nullable: false,
                defaultValue: false);

            // Add TargetLinked Property
            migrationBuilder.AddColumn<bool>(
                name: "TargetLinked",
                table: "Index",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Downs the migration.
        /// </summary>
        /// <param name="migrationBuilder">The migration builder.</param>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drop Elasticsearch Linked Column
            migrationBuilder.DropColumn(
                name: "ElasticsearchLinked",
                table: "Index");

            // Drop Target Linked Column
            migrationBuilder.DropColumn(
                name: "TargetLinked",
                table: "Index");
        }

        /// <summary>
        /// Builds the target model after this migration.
        /// </summary>
        /// <param name="modelBuilder">The model builder.</param>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "1.1.1");

            modelBuilder.Entity("Web.ContentServices.Index", b =>
                {
                    // Guid stays the key and is marked as generated on add, matching the primary
                    // key created in Targets_InitialCreate.
                    b.Property<string>("Guid")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("DateCreated");

                    b.Property<string>("DateModified");

                    b.Property<bool>("ElasticsearchLinked");

                    b.Property<bool>("MainIndex");

                    b.Property<string>("Project");

                    b.Property<bool>("TargetLinked");

                    b.Property<string>("TargetName");

                    b.HasKey("Guid");

                    // Maps to the same Index table that Up altered, so the model and the schema
                    // change refer to one table.
                    b.ToTable("Index");
                });
        }
    }
}
