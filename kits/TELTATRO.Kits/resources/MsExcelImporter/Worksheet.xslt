<?xml version="1.0" encoding="utf-8"?>
<!-- The Excel import's sheet pass (003 MsExcelImporter.Process): one topic (or snippet) with the
     sheet as a table. Rows go through urn:common's row tally (SkipRow / PushRow), so that a sheet
     split into topics of LimitRowsCount rows continues where the last topic ended; hidden rows
     and columns (unless ImportHiddenRowsColumns), and the rows and columns the exclusion filters
     name, are left out; values get their number formats (Format); merged cells span; the table
     gets the table stylesheet (mc-table-style) and its row classes (the stripes counted from the
     first body row: DisplayIndex counts a kept header row as 0), the cells the workbook styles'
     classes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet"
    xmlns:importer="urn:importer" xmlns:common="urn:common"
    exclude-result-prefixes="ss importer common">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>

  <xsl:template match="/ss:Worksheet">
    <xsl:variable name="sheet" select="string(@ss:Name)"/>
    <xsl:variable name="tableName" select="string(common:get_CurrentTableName())"/>
    <xsl:variable name="styled" select="common:get_HasTableStyle()"/>
    <xsl:variable name="prefix" select="concat('TableStyle-', substring($tableName, 1, string-length($tableName) - 1))"/>
    <xsl:variable name="hidden" select="common:get_ImportHiddenRowsColumns()"/>
    <html>
      <head>
        <xsl:if test="common:get_PreserveSourceStyles() and string(importer:get_CurrentTopicStyleRelativePath()) != ''">
          <link href="{importer:get_CurrentTopicStyleRelativePath()}" rel="stylesheet" type="text/css"/>
        </xsl:if>
      </head>
      <body>
        <xsl:if test="importer:get_IncludeWorksheetTitlesAsHeadings()">
          <h1><xsl:value-of select="$sheet"/></h1>
        </xsl:if>
        <table>
          <xsl:if test="$styled">
            <xsl:attribute name="style">mc-table-style: url('<xsl:value-of select="common:get_CurrentTableStyle()"/>');</xsl:attribute>
            <xsl:attribute name="class"><xsl:value-of select="$prefix"/></xsl:attribute>
          </xsl:if>
          <xsl:for-each select="ss:Table/ss:Column">
            <xsl:if test="common:PushColumn(@ss:Hidden = '1') and (not(@ss:Hidden = '1') or $hidden) and not(importer:ExcludeColumn($sheet, number(@ss:Index)))">
              <col>
                <xsl:if test="$styled"><xsl:attribute name="class"><xsl:value-of select="$prefix"/>-Column-Column1</xsl:attribute></xsl:if>
              </col>
            </xsl:if>
          </xsl:for-each>
          <xsl:for-each select="ss:Table/ss:Row">
            <xsl:variable name="row" select="number(@ss:Index)"/>
            <xsl:variable name="visible" select="not(@ss:Hidden = '1') or $hidden"/>
            <xsl:choose>
              <xsl:when test="common:SkipRow()"/>
              <xsl:when test="common:PushRow($row - 1, $visible)">
                <xsl:if test="$visible and not(importer:ExcludeRow($sheet, $row))">
                  <xsl:variable name="header" select="common:get_PersistFirstRowAsHeader() and $row = importer:get_HeaderPosition()"/>
                  <tr>
                    <xsl:if test="$styled">
                      <xsl:attribute name="class">
                        <xsl:choose>
                          <xsl:when test="$header"><xsl:value-of select="$prefix"/>-Head-Header1</xsl:when>
                          <xsl:when test="(importer:DisplayIndex() - number(common:get_PersistFirstRowAsHeader())) mod 2 = 0"><xsl:value-of select="$prefix"/>-Body-Body1</xsl:when>
                          <xsl:otherwise><xsl:value-of select="$prefix"/>-Body-Body2</xsl:otherwise>
                        </xsl:choose>
                      </xsl:attribute>
                    </xsl:if>
                    <xsl:apply-templates select="ss:Cell">
                      <xsl:with-param name="sheet" select="$sheet"/>
                      <xsl:with-param name="row" select="$row"/>
                      <xsl:with-param name="header" select="$header"/>
                      <xsl:with-param name="hidden" select="$hidden"/>
                    </xsl:apply-templates>
                  </tr>
                </xsl:if>
              </xsl:when>
            </xsl:choose>
          </xsl:for-each>
        </table>
        <xsl:if test="importer:get_IsLastChunkOrNoChunk()">
          <xsl:copy-of select="importer:GetAttachedItems()"/>
        </xsl:if>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="ss:Cell">
    <xsl:param name="sheet"/>
    <xsl:param name="row"/>
    <xsl:param name="header"/>
    <xsl:param name="hidden"/>
    <xsl:variable name="column" select="number(@ss:Index)"/>
    <xsl:variable name="hiddenColumn" select="../../ss:Column[number(@ss:Index) = $column]/@ss:Hidden = '1'"/>
    <xsl:if test="(not($hiddenColumn) or $hidden) and not(importer:ExcludeColumn($sheet, $column))">
      <xsl:element name="{substring('tdth', 1 + 2 * number(boolean($header)), 2)}">
        <xsl:if test="common:get_PreserveSourceStyles() and @ss:StyleID">
          <xsl:attribute name="class"><xsl:value-of select="@ss:StyleID"/></xsl:attribute>
        </xsl:if>
        <xsl:if test="@ss:MergeAcross"><xsl:attribute name="colspan"><xsl:value-of select="@ss:MergeAcross + 1"/></xsl:attribute></xsl:if>
        <xsl:if test="@ss:MergeDown"><xsl:attribute name="rowspan"><xsl:value-of select="@ss:MergeDown + 1"/></xsl:attribute></xsl:if>
        <xsl:if test="ss:Data">
          <!-- Format takes the row as the chunks place it: with a kept header and a row limit,
               each chunk's LimitRowsCount places start with the header. -->
          <xsl:variable name="place">
            <xsl:choose>
              <xsl:when test="common:get_LimitRows() and common:get_PersistFirstRowAsHeader() and $row &gt; 1"><xsl:value-of select="$row + floor(($row - 2) div (common:get_LimitRowsCount() - 1))"/></xsl:when>
              <xsl:otherwise><xsl:value-of select="$row"/></xsl:otherwise>
            </xsl:choose>
          </xsl:variable>
          <xsl:variable name="value" select="common:Format(string(ss:Data/@ss:Type), $sheet, number($place), $column, string(ss:Data))"/>
          <xsl:choose>
            <xsl:when test="@ss:HRef"><a href="{importer:Resolve(string(@ss:HRef))}"><xsl:value-of select="$value"/></a></xsl:when>
            <xsl:otherwise><xsl:value-of select="$value"/></xsl:otherwise>
          </xsl:choose>
        </xsl:if>
      </xsl:element>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
