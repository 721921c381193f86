<?xml version="1.0" encoding="utf-8"?>
<!--
  015 (TELTATRO.SalesforceKit): readies a topic for a Salesforce Knowledge rich text field, with
  the transporter or its bulk archive as the extension object urn:ua. Links to other topics
  become article links (ua:Patch); with include_images, the topic's own images travel in the page
  as data: addresses (ua:GetMimeType, ua:GetBase64). Everything else is copied as it is.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ua="urn:ua" exclude-result-prefixes="ua">
  <xsl:param name="include_images" select="true()" />
  <xsl:output method="xml" encoding="utf-8" omit-xml-declaration="yes" />

  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()" />
    </xsl:copy>
  </xsl:template>

  <xsl:template match="a/@href">
    <xsl:attribute name="href">
      <xsl:value-of select="ua:Patch(string(.))" />
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="img/@src">
    <xsl:choose>
      <xsl:when test="$include_images and not(starts-with(., 'data:')) and not(contains(., '://')) and ua:Exists(string(.))">
        <xsl:attribute name="src">
          <xsl:value-of select="concat('data:', ua:GetMimeType(string(.)), ';base64,', ua:GetBase64(string(.)))" />
        </xsl:attribute>
      </xsl:when>
      <xsl:otherwise>
        <xsl:copy />
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
