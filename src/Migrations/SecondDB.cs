/*
 * Defines one schema step for MyDbContext that creates the Inven_Temp table with an auto-increment
 * key and drops it again on rollback. The EF migrator runs Up or Down and records the migration ID
 * in its history table once Up succeeds, so the step is not applied twice. BuildTargetModel
 * describes the whole model as it stands after Up, in the same form as the snapshot, and the tools
 * read it as the model state at this point.
 */
using BcRead.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BcRead.Migrations
{
    /// <summary>
    /// The ID in the Migration attribute orders this step among the context's migrations and is
    /// what the history table stores; changing it makes the migrator treat the step as new and
    /// unapplied.
    /// </summary>
    [DbContext(typeof(MyDbContext))]
    [Migration("20200618014807_SecondDB")]
    public class SecondDB : Migration
    {
        /// <summary>
        /// Inven_Temp에 대한 기본키 추가 생성
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only Inven_Temp is created here; the other four tables in the target model are not
            // touched by this step. Columns are created in the order listed, not in the
            // alphabetical order of BuildTargetModel. Every column has nullable false, so each
            // becomes NOT NULL. The IdentityColumn strategy makes MySQL assign IT_No through
            // AUTO_INCREMENT.
            migrationBuilder.CreateTable(
                name: "Inven_Temp",
                columns: table => new
                {
                    IT_No = table.Column<int>(nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    IT_Date = table.Column<string>(type: "varchar(10)", nullable: false),
                    IT_Time = table.Column<string>(type: "varchar(10)", nullable: false),
                    IT_Item = table.Column<string>(type: "varchar(100)", nullable: false),
                    IT_ItemName = table.Column<string>(type: "varchar(100)", nullable: false),
                    IT_Size = table.Column<string>(type: "varchar(100)", nullable: false),
                    IT_Unit = table.Column<string>(type: "varchar(100)", nullable: false),
                    IT_Gubun = table.Column<string>(type: "varchar(1)", nullable: false),
                    Ivn_Quty = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The name PK_Inven_Temp follows the EF naming convention, so a later
                    // migration that changes this key can address it by that name.
                    table.PrimaryKey("PK_Inven_Temp", x => x.IT_No);
                });
        }

        /// <summary>
        /// Down has to undo exactly what Up created, so rolling back leaves the other tables as
        /// they were.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every row stored in Inven_Temp, so rolling this step
            // back loses that data.
            migrationBuilder.DropTable(
                name: "Inven_Temp");
        }

        /// <summary>
        /// Lists each entity, property and key as they exist after Up. It is metadata for the tools
        /// and issues no SQL against the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The 64-character identifier limit recorded here is what EF uses to shorten generated
            // key and index names that would be too long.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // The three Code tables and Inven_Mast appear here although Up leaves them alone,
            // because the target model covers the whole context and not only this step.
            modelBuilder.Entity("BcRead.DataContext.Code_Com", b =>
                {
                    b.Property<string>("Com_Date")
                        .HasColumnType("varchar(10)");

                    b.HasKey("Com_Date");

                    b.ToTable("Code_Com");
                });

            modelBuilder.Entity("BcRead.DataContext.Code_Item", b =>
                {
                    b.Property<string>("Item_Code")
                        .HasColumnType("varchar(100)");

                    b.Property<string>("Item_Memo")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Name")
                        .IsRequired()
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Name2")
                        .IsRequired()
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Name3")
                        .IsRequired()
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Size")
                        .HasColumnType("varchar(100)");

                    b.Property<string>("Item_Unit")
                        .HasColumnType("varchar(100)");

                    b.HasKey("Item_Code");

                    b.ToTable("Code_Item");
                });

            modelBuilder.Entity("BcRead.DataContext.Code_Sawon", b =>
                {
                    b.Property<int>("Sawon_No")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Sawon_ID")
                        .IsRequired()
                        .HasColumnType("varchar(45)");

                    b.Property<string>("Sawon_Level")
                        .IsRequired()
                        .HasColumnType("varchar(1)");

                    b.Property<string>("Sawon_Name")
                        .IsRequired()
                        .HasColumnType("varchar(45)");

                    b.Property<string>("Sawon_Pass")
                        .IsRequired()
                        .HasColumnType("varchar(45)");

                    b.Property<string>("Sawon_Tel")
                        .HasColumnType("varchar(45)");

                    b.HasKey("Sawon_No");

                    b.ToTable("Code_Sawon");
                });

            modelBuilder.Entity("BcRead.Models.Inven_Mast", b =>
                {
                    b.Property<int>("Ivn_No")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Ivn_Date")
                        .IsRequired()
                        .HasColumnType("varchar(10)");

                    b.Property<string>("Ivn_Gubun")
                        .IsRequired()
                        .HasColumnType("varchar(1)");

                    b.Property<string>("Ivn_Item")
                        .IsRequired()
                        .HasColumnType("varchar(100)");

                    b.Property<int>("Ivn_Quty")
                        .HasColumnType("int");

                    b.Property<int>("Ivn_Sawon")
                        .HasColumnType("int");

                    b.Property<int>("Ivn_Ticket")
                        .HasColumnType("int");

                    b.Property<string>("Ivn_Time")
                        .IsRequired()
                        .HasColumnType("varchar(10)");

                    b.HasKey("Ivn_No");

                    b.ToTable("Inven_Mast");
                });
            modelBuilder.Entity("BcRead.Models.Inven_Temp", b =>
            {
                // IT_No being generated on add matches the IdentityColumn annotation that Up gives
                // the same column. If the two disagree, the next scaffolded migration picks up a
                // change to this column.
                b.Property<int>("IT_No")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                b.Property<string>("IT_Date")
                    .IsRequired()
                    .HasColumnType("varchar(10)");

                b.Property<string>("IT_Gubun")
                    .IsRequired()
                    .HasColumnType("varchar(1)");

                b.Property<string>("IT_Item")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                b.Property<string>("IT_ItemName")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                b.Property<string>("IT_Size")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                b.Property<string>("IT_Time")
                    .IsRequired()
                    .HasColumnType("varchar(10)");

                b.Property<string>("IT_Unit")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                // Apart from the key, Ivn_Quty is the only int column; as an int it is NOT NULL,
                // which matches nullable false in Up.
                b.Property<int>("Ivn_Quty")
                    .HasColumnType("int");

                b.HasKey("IT_No");

                b.ToTable("Inven_Temp");
            });
        }
    }
}
