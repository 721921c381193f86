<?xml version="1.0" encoding="utf-8"?>
<!-- The Excel import's workbook pass (003 MsExcelImporter): the workbook's styles and each sheet
     not left out are handed to the importer (urn:importer Process), which writes the stylesheet
     and the sheets' topics; the result is the workbook's TOC, one entry per sheet. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet"
    xmlns:importer="urn:importer" xmlns:common="urn:common"
    exclude-result-prefixes="ss importer common">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>

  <xsl:template match="/">
    <xsl:value-of select="importer:Process(ss:Workbook/ss:Styles)"/>
    <CatapultToc Version="1">
      <xsl:for-each select="ss:Workbook/ss:Worksheet[not(importer:Excluded(string(@ss:Name)))]">
        <xsl:value-of select="importer:Process(.)"/>
        <TocEntry Title="{@ss:Name}" Link="{common:TocLink(string(@ss:Name))}"/>
      </xsl:for-each>
    </CatapultToc>
  </xsl:template>
</xsl:stylesheet>
